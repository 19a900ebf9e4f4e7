/*
 * Names, by id alone, the role to be deleted.
 */
using System;
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class DeleteRoleRequest : RequestBase
    {
        [DataMember]
        public Guid RoleId { get; set; }
    }
}
