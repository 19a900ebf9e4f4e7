/*
 * Request that names several vehicles by Guid, together with one integer maintenance type and a
 * sent flag that applies to all of them.
 */
using System;
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class UpdateVehicleMaintenanceRequest : RequestBase
    {
        [DataMember]
        public Guid[] VehicleIds { get; set; }

        [DataMember]
        public int MaintenanceType { get; set; }

        [DataMember]
        public bool IsSent { get; set; }
    }
}
