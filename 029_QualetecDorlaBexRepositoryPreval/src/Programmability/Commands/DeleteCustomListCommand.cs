using System;
using System.Collections.Generic;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository.Prevalence.Exceptions;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    [Serializable]
    public class DeleteCustomListCommand : ICommand
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DeleteCustomListCommand" /> class.
        /// </summary>
        /// <param name="obj">ICustomList</param>
        public DeleteCustomListCommand(ICustomList obj)
        {

            this.obj = obj;
        }

        /// <summary>
        /// Execute method to be implemented by the commands if they need to change the state of the system.
        /// </summary>
        /// <param name="system">Object on which the command needs to perform.</param>
        /// <returns>Object result of the command execution.</returns>
        object ICommand.Execute(object system)
        {
            DorlaBexSystem dorlaBexSystem = system as DorlaBexSystem;
            ICustomList list = dorlaBexSystem.CustomList[this.obj.Id];
            if (list == null)
            {
                throw new RecordNotFoundException("Custom list");
            }
            else
            {
                return dorlaBexSystem.CustomList.Remove(list);
            }
        }

        /// <summary>
        /// Object Variable (ICustomList)
        /// </summary>
        private ICustomList obj;

    }
}
