/*
 * Request that carries vehicle make objects, plus a separate array of make Guids; each array can
 * be filled on its own.
 */
using System;
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Service.Common.DTO;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class UpdateVehicleMakeRequest : RequestBase
    {
        [DataMember]
        public VehicleMake[] VehicleMakes { get; set; }

        [DataMember]
        public Guid[] VehicleMakeIds { get; set; }
    }
}
