/*
 * Serializable lock whose LockId is an alias for the base Id, so setting either one changes the
 * same value.
 */
using System;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Domain.DomainObjects
{
    [Serializable]
    public class Lock : DomainObject, ILock
    {
        public Guid LockId
        {
            get 
            {
                return Id;
            }
            set
            {
                Id = value;
            }
        }
    }
}
