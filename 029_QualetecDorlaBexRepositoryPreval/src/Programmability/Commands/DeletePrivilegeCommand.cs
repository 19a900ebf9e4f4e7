/*
 * Deletes one privilege from the prevalent DorlaBexSystem, matched by the Id of the privilege
 * passed in.
 */
using System;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository.Prevalence.Exceptions;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    [Serializable]
   public class DeletePrivilegeCommand : ICommand
    {
       private IPrivilege obj;

       public DeletePrivilegeCommand(IPrivilege obj)
        {
            this.obj = obj;

        }

        #region ICommand Members

        object ICommand.Execute(object system)
        {
            DorlaBexSystem theSystem = system as DorlaBexSystem;

            // A null result means there is no such privilege, and the command throws before
            // anything changes.
            IPrivilege oldObject = theSystem.Privileges[obj.Id];

            if (oldObject == null)
                throw new RecordNotFoundException("Privilege");

            // Remove's result is ignored; reaching this line means the privilege existed, so the
            // command reports true.
            theSystem.Privileges.Remove(oldObject);

            return true;

        }

        #endregion
    }
}
