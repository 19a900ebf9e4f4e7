/*
 * Registration takes MaintenanceType.Service's value, 1, and CustomerWarrantInspection takes
 * Warrant's, 2.
 */
namespace TordeMex
{
    public enum VehicleDueType
    {
        Registration = MaintenanceType.Service,
        CustomerWarrantInspection = MaintenanceType.Warrant
    }
}
