/*
 * Inventory and Invoice take AuditableType's Product and Invoice values.
 */
namespace TordeMex
{
    public enum AuditLogType
    {
        Inventory = AuditableType.Product,
        Invoice = AuditableType.Invoice
    }
}
