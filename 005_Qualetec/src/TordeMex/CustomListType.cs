/*
 * Kinds of custom list, numbered from 1; no member is zero, so default(CustomListType) has no
 * name.
 */
namespace TordeMex
{
    public enum CustomListType
    {
        FuelType = 1,

        CombustionSystem = 2,

        SteeringType = 3,

        Transmission = 4,

        VehicleType = 5,

        UnitOfMeasure = 6,

        SupplierSpecialist = 7,

        JobType = 8,

        InvoiceCategory = 9

    }

}
