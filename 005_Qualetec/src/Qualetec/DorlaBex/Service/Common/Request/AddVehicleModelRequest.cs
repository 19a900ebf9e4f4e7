/*
 * Carries vehicle models to add, sent as an array so several go in one request.
 */
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Service.Common.DTO;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class AddVehicleModelRequest : RequestBase
    {
        [DataMember]
        public VehicleModel []VehicleModels { get; set; }
    }
}
