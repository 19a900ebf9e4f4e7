/*
 * Links a contact to an entity by Guid ids and carries an int EntityType beside them.
 */
using System;

namespace Qualetec.DorlaBex.Model
{
    public interface IEntityContact : IDomainObject
    {
        Guid ContactId { get; set; }
        Guid EntityId { get; set; }
        int EntityType { get; set; }
    }
}
