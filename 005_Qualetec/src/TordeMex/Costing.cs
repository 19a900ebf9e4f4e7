/*
 * FIFO takes the numeric value of CostingType.FIFO.
 */
namespace TordeMex
{
    public enum Costing
    {
        FIFO = CostingType.FIFO
    }
}
