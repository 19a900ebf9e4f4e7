/*
 * Ways a document number can be formed, with Default as zero.
 */
namespace TordeMex
{
    public enum NumberFormat
    {

        Default = 0,

        Increment = 1,

        YearStamp = 2,

        YearMonthStamp = 3,

        YearDayOfYear = 4

    }

}
