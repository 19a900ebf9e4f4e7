/*
 * Pairs a user id with a role id for a user role lookup.
 */
using System;
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract] 
    public class FindUserRoleRequest : RequestBase 
    {
        [DataMember] 
        public Guid UserId { get; set; }
        [DataMember] 
        public Guid RoleId { get; set; }
    }
}
