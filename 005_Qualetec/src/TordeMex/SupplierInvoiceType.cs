/*
 * Invoice and CreditNote take InvoiceType's values of the same names.
 */
namespace TordeMex
{
    public enum SupplierInvoiceType
    {
        Invoice = InvoiceType.Invoice,
        CreditNote = InvoiceType.CreditNote
    }
}
