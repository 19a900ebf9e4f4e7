/*
 * Asks for vehicles due between DueFrom and DueTo for one integer VehicleDueType, with an
 * IncludeSent flag. Both dates are non-nullable, so a range is always sent.
 */
using System;
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.Request
{
	[DataContract] 
	public class FindVehicleDueForServiceRequest : RequestBase
	{
		[DataMember] 
		public DateTime DueFrom { get; set; }
		[DataMember] 
		public DateTime DueTo { get; set; }
		[DataMember] 
		public int VehicleDueType { get; set; }
		[DataMember] 
		public bool IncludeSent { get; set; }
	}
}
