/*
 * Defines a vehicle grid, usable as a plugin, that is tied to one customer through a settable
 * CustomerId.
 */
using System;
using Qualetec.Windows.Plugins.Interfaces;

namespace Qualetec.Windows.View.Vehicle
{
    public interface IVehicleCustomerGrid : IVehicleGrid, IPluginControl
    {
        Guid CustomerId { get; set;}
    }
}
