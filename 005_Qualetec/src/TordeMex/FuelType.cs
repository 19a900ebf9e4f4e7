/*
 * Vehicle fuel kinds, starting at 1 with Other; no member is zero.
 */
namespace TordeMex
{
    public enum FuelType
    {

        Other = 1,

        Petrol = 2,

        Diesel = 3,

        LPG = 4,

        CNG = 5,

        Hybrid = 6

    }

}
