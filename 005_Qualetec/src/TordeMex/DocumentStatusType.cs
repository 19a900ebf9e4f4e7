/*
 * Names document states by SupplierInvoiceStatus values; FullAmountPaid and Cleared share Paid's
 * value, so they compare equal.
 */
namespace TordeMex
{
    public enum DocumentStatusType
    {
        Incomplete = SupplierInvoiceStatus.Open,
        PartialPayment = SupplierInvoiceStatus.PartiallyPaid,
        FullAmountPaid = SupplierInvoiceStatus.Paid,
        Cleared = SupplierInvoiceStatus.Paid
    }
}
