/*
 * Joins a user to a security group and carries the group's name, description and active flag as
 * auto-properties. Unlike the other domain objects here, it is not marked Serializable.
 */
using System;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Domain.DomainObjects
{
    public class UserRole : DomainObject, IUserSecurityGroup
    {
        public Guid UserId { get; set; }
        public Guid SecurityGroupId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public bool IsActive { get; set; }
    }
}
