/*
 * Kinds of auditable record, from Company at 1 to InsuranceCompany at 14, with None as zero.
 */
namespace TordeMex
{
    public enum AuditableType
    {
        None = 0,

        Company = 1,

        Employee = 2,

        Customer = 3,

        Vehicle = 4,

        Supplier = 5,

        Contact = 6,

        Product = 7,

        Invoice = 8,

        PurchaseOrder = 9,
        
        WorkOrder = 10,

        SupplierInvoice = 11,

        Quote = 12,
        User = 13,
        InsuranceCompany = 14
    }

}
