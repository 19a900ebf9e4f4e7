/*
 * Carries the set of vehicle make ids to look up.
 */
using System;
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.Request
{
	[DataContract] 
	public class FindVehicleMakeRequest : RequestBase
	{
		[DataMember] 
		public Guid[] VehicleMakeIds { get; set; }
	}
}
