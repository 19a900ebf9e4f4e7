/*
 * Links a user Guid to a security group Guid.
 */
using System;

namespace Qualetec.DorlaBex.Model
{
    public interface IUserSecurityGroup : IDomainObject
    {
        Guid UserId { get; set; }
        Guid SecurityGroupId { get; set; }
    }
}
