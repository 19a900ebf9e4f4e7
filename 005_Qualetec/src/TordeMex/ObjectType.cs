/*
 * ProductInventoryItem takes the numeric value of AuditableType.Product.
 */
namespace TordeMex
{
    public enum ObjectType
    {
        ProductInventoryItem = AuditableType.Product
    }
}
