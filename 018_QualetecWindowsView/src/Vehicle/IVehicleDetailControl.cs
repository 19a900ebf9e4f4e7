/*
 * Defines a bindable subset of vehicle details: fuel type, WOF number and issue date, mileage, and
 * the client-owned flag.
 */
using System;
using Qualetec.Windows.Interfaces;

namespace Qualetec.Windows.View.Vehicle
{
    public interface IVehicleDetailControl : IControlDataBinding
    {
        int FuelType { get; set; }

        string WofNo { get; set; }

        DateTime? WofIssuedDate { get; set; }

        int Mileage { get; set; }

        bool ClientOwnVehicle { get; set; }
    }
}
