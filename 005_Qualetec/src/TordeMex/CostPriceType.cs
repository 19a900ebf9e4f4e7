/*
 * How a cost price is derived: cost plus, cost less or fixed.
 */
namespace TordeMex
{
    public enum CostPriceType
    {
        None = 0,

        CostPlus = 1,

        CostLess = 2,

        FixedCost = 3
    }

}
