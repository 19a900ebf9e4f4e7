/*
 * Carries one Plate string for a vehicle lookup, along with the inherited SessionId.
 */
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    public class GetNZTAVehicleRequest : RequestBase
    {
        [DataMember]
        public string Plate { get; set; }
    }
}
