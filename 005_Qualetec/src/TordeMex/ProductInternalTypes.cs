/*
 * Stock takes the numeric value of InternalProductType.ProductItem.
 */
namespace TordeMex
{
    public enum ProductInternalTypes
    {
        Stock = InternalProductType.ProductItem
    }
}
