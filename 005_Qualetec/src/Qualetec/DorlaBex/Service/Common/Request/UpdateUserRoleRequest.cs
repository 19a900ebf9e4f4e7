/*
 * Request that names one user by Guid and lists the security group Guids to apply to that user.
 */
using System;
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class UpdateUserRoleRequest : RequestBase
    {
        [DataMember]
        public Guid UserId { get; set; }

        [DataMember]
        public Guid[] GroupIds { get; set; }
    }
}
