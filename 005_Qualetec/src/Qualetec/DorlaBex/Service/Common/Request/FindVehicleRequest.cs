/*
 * Holds the client id and vehicle id for a vehicle lookup, plus a flag for discontinued vehicles.
 */
using System;
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Service.Common.Request
{
	[DataContract] 
    public class FindVehicleRequest : RequestBase
    {
        public FindVehicleRequest()
        {
            // Discontinued vehicles are included by default, but only for instances created with
            // new. DataContractSerializer does not call this constructor.
            IncludeDiscontinued = true;
        }

		[DataMember] 
		public Guid ClientId { get; set; }
		[DataMember] 
		public Guid VehicleId { get; set; }
		[DataMember] 
		public bool IncludeDiscontinued { get; set; }
	}
}
