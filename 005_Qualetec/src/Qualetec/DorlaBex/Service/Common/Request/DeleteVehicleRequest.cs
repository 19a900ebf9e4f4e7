/*
 * Names, by id alone, the vehicle to be deleted.
 */
using System;
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class DeleteVehicleRequest : RequestBase
    {
        [DataMember]
        public Guid VehicleId { get; set; }
    }
}
