/*
 * Pairs a numeric privilege id with a user id for a privilege lookup.
 */
using System;
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract] 
    public class FindUserPrivilegeRequest : RequestBase 
    {
        [DataMember] 
        public int PrivilegeId { get; set; }
        [DataMember] 
        public Guid UserId { get; set; }
    }
}
