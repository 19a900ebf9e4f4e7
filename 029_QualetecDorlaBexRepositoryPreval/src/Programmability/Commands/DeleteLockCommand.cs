/*
 * Removes a lock from the prevalent DorlaBexSystem by its LockId, and treats a lock that is not
 * there as already removed.
 */
using Qualetec.DorlaBex.Domain.Collections;
using System;
using Qualetec.DorlaBex.Model;
using System.Linq;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Repository.Prevalence.Exceptions;
using Qualetec.DorlaBex.Service.Common;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    [Serializable]
    public class DeleteLockCommand : ICommand
    {
        private ILock obj;

        public DeleteLockCommand(ILock obj)
        {
            this.obj = obj;
        }

        #region ICommand Members

        object ICommand.Execute(object system)
        {
            DorlaBexSystem theSystem = system as DorlaBexSystem;

            // Matches on LockId rather than Id, taking the first matching lock in collection
            // order.
            var lockItem = theSystem.Locks.FirstOrDefault(r => r.LockId == obj.LockId);
            if (lockItem != null)
                theSystem.Locks.Remove(lockItem);

            // Returns true whether or not a lock was found, so repeating the delete changes
            // nothing.
            return true;
        }
        #endregion
    }
}
