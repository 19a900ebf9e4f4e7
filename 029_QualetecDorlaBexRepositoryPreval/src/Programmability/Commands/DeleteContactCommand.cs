/*
 * Removes a contact from the system state by Id as a serializable prevalence command.
 */
using System;
using System.Collections.Generic;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    [Serializable]
    public class DeleteContactCommand : ICommand
    {

        public DeleteContactCommand(IContact obj)
        {

            this.obj = obj;
        }

        /// <summary>
        /// Execute
        /// </summary>
        /// <param name="system"></param>
        /// <returns></returns>
        object ICommand.Execute(object system)
        {
            DorlaBexSystem dorlaBexSystem = system as DorlaBexSystem;
			
			// Looks up the system's own contact by Id, so the stored instance is removed even when
			// the caller's object is a separate copy.
			IContact undoContact=dorlaBexSystem.Contacts[this.obj.Id];
			if(undoContact==null) throw new System.ArgumentException("Contact not found.");

			dorlaBexSystem.Contacts.Remove(undoContact);
            // Returns true regardless of what Remove reports.
            return true;
        }
        IContact obj;
    }
}
