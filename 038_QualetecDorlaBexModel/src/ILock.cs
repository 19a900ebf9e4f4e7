/*
 * Declares a lock record that carries a single non-null LockId Guid.
 */
using System;

namespace Qualetec.DorlaBex.Model
{
    public interface ILock : IDomainObject
    {
        Guid LockId { get; set; }
    }
}
