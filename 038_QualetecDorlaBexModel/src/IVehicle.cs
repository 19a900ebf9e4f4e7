/*
 * Declares a vehicle: registration, VIN, chassis, engine and WOF text, make, model and client
 * Guids, a picture as bytes, optional colour, type and system codes, service and warrant dates,
 * and flags for air conditioning, client ownership and discontinued.
 */
using System;

namespace Qualetec.DorlaBex.Model
{
    public interface IVehicle : IDomainObject
    {
        string RegistrationNo { get; set; }
        Guid MakeId { get; set; }
        Guid ModelId { get; set; }
        string VinNo { get; set; }
        int? Color { get; set; }
        byte[] Picture { get; set; }
        int? VehicleType { get; set; }
        Guid ClientId { get; set; }
        /// <summary>
        /// Year is a nullable int here, while IVehicleModel.Year is a nullable DateTime.
        /// </summary>
        int? Year { get; set; }
        string ChassisNo { get; set; }
        string EngineNo { get; set; }
        int FuelType { get; set; }
        string WofNo { get; set; }
        DateTime? WofIssuedDate { get; set; }
        DateTime? NextServiceDate { get; set; }
        DateTime? NextWarrantDate { get; set; }
        /// <summary>
        /// Mileage is a non-nullable int, unlike the string Mileage on IInvoice.
        /// </summary>
        int Mileage { get; set; }
        int? TransmissionType { get; set; }
        int? CombustionSystem { get; set; }
        int? SteeringSystem { get; set; }
        bool AirCond { get; set; }
        bool ClientOwnVehicle { get; set; }
        bool Discontinued { get; set; }
    }
}
