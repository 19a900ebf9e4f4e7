namespace TordeMex
{
    public enum SalesTransaction
    {
        None = 0,

        MonthToDate = 1,

        YearToDate = 2,

        LastYear = 3,

        LifeTime = 4
    }

}
