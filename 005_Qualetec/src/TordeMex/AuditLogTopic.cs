/*
 * Inventory and Invoice take AuditableType's Product and Invoice values.
 */
namespace TordeMex
{
    public enum AuditLogTopic
    {
        Inventory = AuditableType.Product,
        Invoice = AuditableType.Invoice
    }
}
