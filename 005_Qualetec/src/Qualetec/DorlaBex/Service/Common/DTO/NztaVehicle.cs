/*
 * Carries one vehicle record as sixty string properties; it does not derive from
 * DataTransferObject, so it has no Id and no change notification. Every field, dates and counts
 * included, is text, so nothing here checks a format and any parsing falls to the code that reads
 * it.
 */
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.DTO
{
	[DataContract]
	public class NztaVehicle
	{
		[DataMember]
		public string VehicleSystemId { get; set; }
		/// <summary>
		/// YearOfManufacture is text as well, so comparing two years as strings orders them
		/// correctly only when both have the same number of digits.
		/// </summary>
		[DataMember]
		public string YearOfManufacture { get; set; }
		[DataMember]
		public string Make { get; set; }
		[DataMember]
		public string Model { get; set; }
		[DataMember]
		public string Submodel { get; set; }
		[DataMember]
		public string BodyStyle { get; set; }
		[DataMember]
		public string VehicleType { get; set; }
		[DataMember]
		public string Vin { get; set; }
		[DataMember]
		public string EngineNo { get; set; }
		/// <summary>
		/// CcRating, Power and the mass and axle figures below have no unit fields of their own,
		/// unlike the odometer readings further down.
		/// </summary>
		[DataMember]
		public string CcRating { get; set; }
		[DataMember]
		public string Power { get; set; }
		[DataMember]
		public string MainColour { get; set; }
		[DataMember]
		public string ReportedStolen { get; set; }
		[DataMember]
		public string CountryOfOrigin { get; set; }
		[DataMember]
		public string AssemblyType { get; set; }
		[DataMember]
		public string GrossVehicleMass { get; set; }
		[DataMember]
		public string ReliableOdometer { get; set; }
		[DataMember]
		public string MaximumRatedTowedMassForUnbrakedTrailer { get; set; }
		[DataMember]
		public string MaximumRatedTowedMassForBrakedTrailer { get; set; }
		[DataMember]
		public string TareWeight { get; set; }
		[DataMember]
		public string NoOfAxles { get; set; }
		[DataMember]
		public string FrontAxleGroupRating { get; set; }
		[DataMember]
		public string RearAxleGroupRating { get; set; }
		/// <summary>
		/// Dates arrive as single strings, except the overseas first registration below, which is
		/// split into separate year, month and day fields.
		/// </summary>
		[DataMember]
		public string DateOfFirstRegistrationInNz { get; set; }
		[DataMember]
		public string CauseOfLatestRegistration { get; set; }
		[DataMember]
		public string SubjectToWof { get; set; }
		[DataMember]
		public string SubjectToWofInspection { get; set; }
		[DataMember]
		public string SubjectToCof { get; set; }
		[DataMember]
		public string SubjectToCofInspection { get; set; }
		[DataMember]
		public string SubjectToRuc { get; set; }
		[DataMember]
		public string DateOfLastRegistration { get; set; }
		[DataMember]
		public string ImportedDamaged { get; set; }
		[DataMember]
		public string RegisteredOverseas { get; set; }
		[DataMember]
		public string NumberOfOwners { get; set; }
		[DataMember]
		public string NoOfSeats { get; set; }
		[DataMember]
		public string FuelType { get; set; }
		[DataMember]
		public string Wheelbase { get; set; }
		[DataMember]
		public string VehicleUsage { get; set; }
		[DataMember]
		public string RegistrationStatus { get; set; }
		/// <summary>
		/// The three parts are separate strings, so a reader must join them and handle any one of
		/// them being null or empty on its own.
		/// </summary>
		[DataMember]
		public string YearOfFirstRegistrationOverseas { get; set; }
		[DataMember]
		public string MonthOfFirstRegistrationOverseas { get; set; }
		[DataMember]
		public string DayOfFirstRegistrationOverseas { get; set; }
		[DataMember]
		public string PlateType { get; set; }
		[DataMember]
		public string Plate { get; set; }
		[DataMember]
		public string DateOfLatestWofInspection { get; set; }
		[DataMember]
		public string ResultOfLatestWofInspection { get; set; }
		[DataMember]
		public string ExpiryDateOfLastSuccessfulWof { get; set; }
		[DataMember]
		public string ContinuousLicence { get; set; }
		[DataMember]
		public string LicenceType { get; set; }
		[DataMember]
		public string LicenceExpiryDate { get; set; }
		[DataMember]
		public string DateOfIssueForLatestLicence { get; set; }
		/// <summary>
		/// The issue time is kept apart from DateOfIssueForLatestLicence, so a full timestamp needs
		/// both strings.
		/// </summary>
		[DataMember]
		public string TimeOfIssueForLatestLicence { get; set; }
		[DataMember]
		public string InconsistentOdometer { get; set; }
		/// <summary>
		/// Odometer readings and their units are separate strings, with LatestOdometerReadingUnit
		/// and CurrentVehicleOdometerUnit among them, so a reading has to be taken together with
		/// its unit field.
		/// </summary>
		[DataMember]
		public string LatestOdometerReading { get; set; }
		[DataMember]
		public string LatestDailyUsage { get; set; }
		[DataMember]
		public string CurrentVehicleOdometerUnit { get; set; }
		[DataMember]
		public string EstimatedCurrentOdometerReading { get; set; }
		[DataMember]
		public string DateOfOdometerReading { get; set; }
		[DataMember]
		public string LatestOdometerReadingUnit { get; set; }
		[DataMember]
		public string LatestOdometerReadingSourceCode { get; set; }
	}
}
