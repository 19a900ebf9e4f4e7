/*
 * Groups tab-control name constants by screen, one static class per record type, each holding a
 * single Tab-prefixed string that matches the control's name.
 */
namespace Qualetec.Windows.Common.PluginControl
{
    // Names of the tab controls on the record screens that plug-ins add pages to.
    public static class Customer { public const string TabCustomer = "tabCustomer"; }
    public static class Vehicle { public const string TabVehicle = "tabVehicle"; }
    public static class Supplier { public const string TabSupplier = "tabSupplier"; }
    public static class Employee { public const string TabEmployee = "tabEmployee"; }
    public static class WorkOrder { public const string TabWorkOrder = "tabWorkOrder"; }
    public static class Contact { public const string TabContact = "tabContact"; }
    public static class Product { public const string TabProduct = "tabProduct"; }
    public static class Company { public const string TabCompany = "tabCompany"; }
    public static class Quote { public const string TabQuote = "tabQuote"; }
    /// <summary>
    /// Const values are compiled into the code that reads them, so changing one means rebuilding
    /// its readers.
    /// </summary>
    public static class Invoice { public const string TabInvoice = "tabInvoice"; }
}
