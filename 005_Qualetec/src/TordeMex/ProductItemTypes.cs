/*
 * Stock and NonStock take ProductType's Inventory and NonInventory values.
 */
namespace TordeMex
{
    public enum ProductItemTypes
    {
        Stock = ProductType.Inventory,
        NonStock = ProductType.NonInventory
    }
}
