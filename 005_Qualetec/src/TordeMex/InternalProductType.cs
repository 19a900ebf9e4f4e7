/*
 * Tells a product item from a price book entry; ProductItem is zero.
 */
namespace TordeMex
{
    public enum InternalProductType
    {
        ProductItem = 0,

        PriceBook = 1,
    }
}
