/*
 * Serializable request that names a security group by Guid and a privilege by integer id.
 */
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class FindSecurityGroupPrivilegeRequest : RequestBase 
    {
        [DataMember]
        public System.Guid SecurityGroupId { get; set; }
        [DataMember]
        public int PrevilegeId { get; set; }
    }
}
