/*
 * Defines the bindable vehicle edit form. It holds the owner and identification, make and model
 * ids, the picture, WOF and service dates, mileage, and coded system types. Make, Model and
 * CustomerName are read-only display names. Picture events and an owner-edit switch complete the
 * form.
 */
using System;
using System.ComponentModel;
using Qualetec.Windows.Interfaces;

namespace Qualetec.Windows.View.Vehicle
{
    public interface IVehicleControl : IControlDataBinding
    {
        /// <summary>
        /// DataObjectField(false) marks each attributed property as a data field that is not a
        /// primary key.
        /// </summary>
        [DataObjectField(false)]
        Guid ClientId { get; set; }

        [DataObjectField(false)]
        string RegistrationNo { get; set; }

        /// <summary>
        /// Nullable ints and Guids allow a value to be left unset, while FuelType and Mileage
        /// always hold a number.
        /// </summary>
        [DataObjectField(false)]
        int? Year { get; set; }

        [DataObjectField(false)]
        Guid? MakeId { get; set; }

        [DataObjectField(false)]
        Guid? ModelId { get; set; }

        /// <summary>
        /// Color and the type properties below are stored as integer codes rather than names.
        /// </summary>
        [DataObjectField(false)]
        int? Color { get; set; }

        /// <summary>
        /// The image is held as a raw byte array. RemovePicture and BrowsePicture let callers
        /// handle clearing or loading it.
        /// </summary>
        [DataObjectField(false)]
        byte[] Picture { get; set; }

        [DataObjectField(false)]
        string ChassisNo { get; set; }

        [DataObjectField(false)]
        string EngineNo { get; set; }

        [DataObjectField(false)]
        string VinNo { get; set; }

        [DataObjectField(false)]
        int FuelType { get; set; }

        [DataObjectField(false)]
        string WofNo { get; set; }

        [DataObjectField(false)]
        DateTime? WofIssuedDate { get; set; }

        [DataObjectField(false)]
        DateTime? NextServiceDate { get; set; }

        [DataObjectField(false)]
        DateTime? NextWarrantDate { get; set; }

        [DataObjectField(false)]
        int Mileage { get; set; }

        [DataObjectField(false)]
        int? TransmissionType { get; set; }

        [DataObjectField(false)]
        int? VehicleType { get; set; }

        [DataObjectField(false)]
        int? CombustionSystem { get; set; }

        [DataObjectField(false)]
        int? SteeringSystem { get; set; }

        [DataObjectField(false)]
        bool AirCond { get; set; }

        [DataObjectField(false)]
        bool ClientOwnVehicle { get; set; }

        [DataObjectField(false)]
        bool Discontinued { get; set; }

        /// <summary>
        /// Read-only text names, next to the settable MakeId and ModelId.
        /// </summary>
        string Make { get; }
        string Model { get; }

        string CustomerName { get; }

        event EventHandler RemovePicture;
        event EventHandler BrowsePicture; 

        /// <summary>
        /// Write-only switch that controls whether the owner can be edited.
        /// </summary>
        bool AllowEditOwner { set;}

        void InitialFocus();
    }
}
