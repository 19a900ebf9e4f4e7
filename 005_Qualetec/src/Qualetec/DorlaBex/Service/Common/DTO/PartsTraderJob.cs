/*
 * Holds one job's identifiers, vehicle owner and registration, VIN, insurer code, claim number and
 * status code as strings, with Links kept as a single string rather than a collection.
 */
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.DTO
{
	[DataContract]
	public class PartsTraderJob : DataTransferObject
	{
		[DataMember]
		public string JobIdentifier { get; set; }

		[DataMember]
		public string PartsTraderRequestIdentifier { get; set; }

		[DataMember]
		public string VehicleOwnerName { get; set; }

		[DataMember]
		public string VehicleRegistrationNumber { get; set; }

		[DataMember]
		public string VINNumber { get; set; }

		[DataMember]
		public string InsurerCode { get; set; }

		[DataMember]
		public string ClaimNumber { get; set; }

		[DataMember]
		public string StatusCode { get; set; }

		[DataMember]
		public string Links { get; set; }
	}
}
