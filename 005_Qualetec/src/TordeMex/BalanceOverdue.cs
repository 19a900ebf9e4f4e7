/*
 * Aging buckets for an overdue balance, from Current up to over ninety days.
 */
namespace TordeMex
{
    public enum BalanceOverdue
    {
        None = 0,

        Current = 1,

        OneToThirtyDays = 2,

        ThirtyOneToSixtyDays = 3,

        SixtyOneToNinetyDays = 4,

        OverNinetyDays = 5
        
    }

}
