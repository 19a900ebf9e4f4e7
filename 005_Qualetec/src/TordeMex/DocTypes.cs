/*
 * Names three document kinds by AuditableType's Invoice, PurchaseOrder and SupplierInvoice values.
 */
namespace TordeMex
{
    public enum DocTypes
    {
        Invoice = AuditableType.Invoice,
        PurchaseOrder = AuditableType.PurchaseOrder,
        SupplierInvoice = AuditableType.SupplierInvoice
    }
}
