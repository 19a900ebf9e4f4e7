/*
 * Kinds of translator, from Company at 1 to InvoiceStatement at 8, with None as zero.
 */
namespace TordeMex
{
    public enum TranslatorType
    {
        None = 0,

        Company = 1,

        Vehicle = 2,

        WorkOrder = 3,

        Invoice = 4,
        
        Quote = 5,
        
        Order = 6,
        
        SupplierInvoice = 7,
        
        InvoiceStatement = 8
        
    }

}
