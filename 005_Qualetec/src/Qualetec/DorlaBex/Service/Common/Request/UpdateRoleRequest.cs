/*
 * Request that carries one SecurityGroup, under the property name Role, to update.
 */
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Service.Common.DTO;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class UpdateRoleRequest : RequestBase
    {
        [DataMember]
        public SecurityGroup Role { get; set; }
    }
}
