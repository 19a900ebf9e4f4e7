/*
 * Carries one vehicle make id and a set of vehicle model ids for a model lookup.
 */
using System;
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.Request
{
	[DataContract] 
	public class FindVehicleModelRequest : RequestBase
	{
		[DataMember] 
		public Guid VehicleMakeId { get; set; }
		[DataMember] 
		public Guid[] VehicleModelIds { get; set; }
	}

}
