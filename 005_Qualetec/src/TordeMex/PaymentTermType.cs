/*
 * Payment term periods, from current month to current year.
 */
namespace TordeMex
{
    public enum PaymentTermType
    {
        None = 0,

        CurrentMonth = 1,

        CurrentQuarter = 2,

        CurrentHalfYear = 3,

        CurrentYear = 4
    }

}
