/*
 * Today and Month take DatePeriod's values of the same names.
 */
namespace TordeMex
{
    public enum DateRange
    {
        Today = DatePeriod.Today,
        Month = DatePeriod.Month
    }
}
