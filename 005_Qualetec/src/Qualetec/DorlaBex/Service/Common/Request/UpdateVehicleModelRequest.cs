/*
 * Request that carries vehicle model objects, plus a separate array of model Guids; each array can
 * be filled on its own.
 */
using System;
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Service.Common.DTO;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class UpdateVehicleModelRequest : RequestBase
    {
        [DataMember]
        public VehicleModel[] VehicleModels { get; set; }

        [DataMember]
        public Guid[] VehicleModelIds { get; set; }
    }
}
