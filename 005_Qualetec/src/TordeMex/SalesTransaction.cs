/*
 * Sales periods; ThisMonth, ThisYear and ToDate are other names for MonthToDate, YearToDate and
 * LifeTime.
 */
namespace TordeMex
{
    public enum SalesTransaction
    {
        None = 0,

        MonthToDate = 1,

        YearToDate = 2,

        LastYear = 3,

        LifeTime = 4,
        ThisMonth = MonthToDate, ThisYear = YearToDate, ToDate = LifeTime
    }

}
