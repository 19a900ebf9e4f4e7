/*
 * Declares forty interfaces, one per manager. Each combines IAutoManager and IWindowManager and
 * adds no members of its own. Since they carry nothing beyond the two base interfaces, each serves
 * only as a distinct type name: code can cast to or test for a particular manager by its
 * interface, while all shared members come from the base types. Adding a member to any of them
 * would oblige every class implementing it to supply that member.
 */
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Interfaces;

namespace Qualetec.Windows.Manager.Contracts
{
    // The managers of Qualetec.Windows.Manager.dll that callers reach only through Execute.

    public interface IAdjustInventoryManager : IAutoManager, IWindowManager
    {
    }

    public interface IBookingManager : IAutoManager, IWindowManager
    {
    }

    public interface ICategoryManager : IAutoManager, IWindowManager
    {
    }

    public interface ICompanyManager : IAutoManager, IWindowManager
    {
    }

    public interface IContactManager : IAutoManager, IWindowManager
    {
    }

    public interface ICustomListManager : IAutoManager, IWindowManager
    {
    }

    public interface IDocumentManager : IAutoManager, IWindowManager
    {
    }

    public interface IEmailContactManager : IAutoManager, IWindowManager
    {
    }

    public interface IEmailTemplateManager : IAutoManager, IWindowManager
    {
    }

    public interface IEmployeeManager : IAutoManager, IWindowManager
    {
    }

    public interface IExportManager : IAutoManager, IWindowManager
    {
    }

    public interface IGSTReturnManager : IAutoManager, IWindowManager
    {
    }

    public interface IImportExportDataManager : IAutoManager, IWindowManager
    {
    }

    public interface IImportManager : IAutoManager, IWindowManager
    {
    }

    public interface IInsuranceCompanyManager : IAutoManager, IWindowManager
    {
    }

    /// <summary>
    /// Kept as its own type apart from IInvoiceStatementManager below, so the two managers can be
    /// told apart by type even though both have identical members.
    /// </summary>
    public interface IInvoiceManager : IAutoManager, IWindowManager
    {
    }

    public interface IInvoiceStatementManager : IAutoManager, IWindowManager
    {
    }

    public interface IIssuePaymentManager : IAutoManager, IWindowManager
    {
    }

    public interface ILineItemManager : IAutoManager, IWindowManager
    {
    }

    public interface ILocationManager : IAutoManager, IWindowManager
    {
    }

    public interface IMakeManager : IAutoManager, IWindowManager
    {
    }

    public interface IModelManager : IAutoManager, IWindowManager
    {
    }

    public interface INoteManager : IAutoManager, IWindowManager
    {
    }

    public interface IPaySupplierInvoiceManager : IAutoManager, IWindowManager
    {
    }

    public interface IPaymentTermManager : IAutoManager, IWindowManager
    {
    }

    public interface IPreferenceManager : IAutoManager, IWindowManager
    {
    }

    public interface IProductManager : IAutoManager, IWindowManager
    {
    }

    public interface IPurchaseOrderManager : IAutoManager, IWindowManager
    {
    }

    public interface IQuoteManager : IAutoManager, IWindowManager
    {
    }

    public interface IReceiveItemManager : IAutoManager, IWindowManager
    {
    }

    public interface IReceivePaymentManager : IAutoManager, IWindowManager
    {
    }

    public interface IReportTemplateManager : IAutoManager, IWindowManager
    {
    }

    public interface IRoleManager : IAutoManager, IWindowManager
    {
    }

    /// <summary>
    /// ISMSTemplateManager and ISmsContactManager below spell SMS in different case, and C# names
    /// are case-sensitive, so each must be written exactly as declared.
    /// </summary>
    public interface ISMSTemplateManager : IAutoManager, IWindowManager
    {
    }

    public interface ISmsContactManager : IAutoManager, IWindowManager
    {
    }

    public interface ISupplierManager : IAutoManager, IWindowManager
    {
    }

    /// <summary>
    /// Likewise separate from ISupplierInvoiceStatementManager, though the two declare the same
    /// nothing beyond their bases.
    /// </summary>
    public interface ISupplierInvoiceManager : IAutoManager, IWindowManager
    {
    }

    public interface ISupplierInvoiceStatementManager : IAutoManager, IWindowManager
    {
    }

    public interface ITemplateManager : IAutoManager, IWindowManager
    {
    }

    public interface IUserManager : IAutoManager, IWindowManager
    {
    }
}
