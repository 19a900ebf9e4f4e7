/*
 * Request that carries an array of locations, so several can be updated in one call.
 */
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Service.Common.DTO;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class UpdateLocationRequest : RequestBase
    {
        [DataMember]
        public Location[] Locations { get; set; }
    }
}
