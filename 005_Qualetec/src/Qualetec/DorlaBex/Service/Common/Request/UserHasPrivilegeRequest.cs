/*
 * Request that asks whether the user with this Guid holds the given integer privilege id.
 */
using System;
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class UserHasPrivilegeRequest : RequestBase
    {
        [DataMember]
        public Guid UserId { get; set; }

        [DataMember]
        public int PrivilegeId { get; set; }
    }
}
