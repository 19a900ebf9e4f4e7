/*
 * Describes a link between one customer and one vehicle by their Guids.
 */
namespace Qualetec.Windows.View.CustomerVehicle
{
    using System;

    public interface ICustomerVehicleControl
    {
        Guid CustomerId { get; set; }

        Guid VehicleId { get; set; }
    }
}
