/*
 * Average takes the numeric value of CostingType.Average.
 */
namespace TordeMex
{
    public enum ItemCostingTypes
    {
        Average = CostingType.Average
    }
}
