/*
 * Declares a maintenance entry for a vehicle, with a description, an optional due date and a Sent
 * flag.
 */
using System;

namespace Qualetec.DorlaBex.Model
{
    public interface IVehicleMaintenanceDate : IDomainObject
    {
        Guid VehicleId { get; set; }
        string Description { get; set; }
        DateTime? DueDate { get; set; }
        bool Sent { get; set; }
    }
}
