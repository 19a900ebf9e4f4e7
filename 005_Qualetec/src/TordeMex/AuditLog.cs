/*
 * Inventory takes the numeric value of AuditableType.Product.
 */
namespace TordeMex
{
    public enum AuditLog
    {
        Inventory = AuditableType.Product
    }
}
