/*
 * Sell price modes read by CalculateSellPrice, where None throws NotSupportedException.
 */
namespace TordeMex
{
    public enum SellPriceType
    {
        None = 0,

        CostPlus = 1,

        CostLess =2,
        
        FixedSell = 3
    }

}
