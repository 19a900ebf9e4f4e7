/*
 * Request that names a security group by Guid and lists its privileges as integer ids in one
 * array.
 */
using System;
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class UpdateSecurityGroupPrivilegeRequest : RequestBase
    {
        [DataMember]
        public Guid SecurityGroupId { get; set; }

        [DataMember]
        public int[] PrivilegeIds { get; set; }
    }
}
