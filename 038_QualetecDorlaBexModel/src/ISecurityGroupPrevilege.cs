/*
 * Links a security group by Guid to a privilege by an int id, the same type IPrivilege.PrivilegeId
 * uses.
 */
using System;

namespace Qualetec.DorlaBex.Model
{
    public interface ISecurityGroupPrevilege : IDomainObject
    {
        Guid SecurityGroupdId { get; set; }
        int PrevilegeId { get; set; }
    }
}
