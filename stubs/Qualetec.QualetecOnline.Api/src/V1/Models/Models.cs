/*
 * Stands in for the QualetecOnline API client's models (the online service cannot be had here).
 * Only the members the business layer reads or sets.
 */
namespace Qualetec.QualetecOnline.Api.V1.Models
{
    public class UserCredential
    {
        public string Key { get; set; }
    }

    public class VehicleRootObject
    {
        public Vehicle Vehicle { get; set; }
    }

    /// <summary>A vehicle as the register holds it; codes and dates are kept as the register writes them.</summary>
    public class Vehicle
    {
        public string Plate { get; set; }
        public string Vin { get; set; }
        public string EngineNo { get; set; }
        public string Make { get; set; }
        public string Model { get; set; }
        public string MainColour { get; set; }
        public string BodyStyle { get; set; }
        public string FuelType { get; set; }
        public string YearOfManufacture { get; set; }
        public string LatestOdometerReading { get; set; }
        public string DateOfLatestWofInspection { get; set; }
        public string ExpiryDateOfLastSuccessfulWof { get; set; }
    }
}
