/*
 * Preference groups, numbered from Company at 1 to Quote at 14, with None as zero; no two share a
 * number.
 */
namespace TordeMex
{
    public enum PreferenceType
    {

        None = 0,

        Company = 1,

        Email = 2,

        Country = 3,

        Customer = 4,

        SMS = 5,

        Vehicle = 6,

        VehicleMaintenance = 7,

        NZTA = 8,

        Accounting = 9,

        Marketing = 10,

        Partstrader = 11,

        Invoice = 12,

        WorkOrder = 13,

        Quote = 14

    }

}
