/*
 * Item takes this namespace's PriceType.NormalRetail, which is SellPriceType.FixedSell's value.
 */
namespace TordeMex
{
    public enum LineItemPricingType
    {
        Item = PriceType.NormalRetail
    }
}
