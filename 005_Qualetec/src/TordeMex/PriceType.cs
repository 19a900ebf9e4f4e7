/*
 * Cost takes SellPriceType.CostPlus's value; NormalRetail takes SellPriceType.FixedSell's.
 */
namespace TordeMex
{
    public enum PriceType
    {
        Cost = SellPriceType.CostPlus,
        NormalRetail = SellPriceType.FixedSell
    }
}
