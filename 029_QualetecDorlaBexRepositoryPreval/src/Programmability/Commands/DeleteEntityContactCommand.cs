/*
 * Removes an entity contact from the system state by Id as a serializable prevalence command.
 */
using System;
using System.Collections.Generic;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common.Exceptions;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
	[Serializable]
	public class DeleteEntityContactCommand : ICommand
	{
		public DeleteEntityContactCommand(IEntityContact obj)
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

			// Fetches the stored instance by Id, since the caller's object may be a different
			// instance with the same Id.
			IEntityContact undoEntityContact=dorlaBexSystem.EntityContacts[this.obj.Id];
			if(undoEntityContact==null) throw new System.Exception("record not found");

			dorlaBexSystem.EntityContacts.Remove(undoEntityContact);
			// Returns true after any successful removal.
			return true;
		}
		IEntityContact obj;
	}
}
