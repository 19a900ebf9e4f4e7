using System;
using System.Collections.Generic;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common.Exceptions;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    [Serializable]
    public class DeleteAccountCommand : ICommand
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DeleteAccountCommand" /> class.
        /// </summary>
        /// <param name="obj">IAccount</param>
        public DeleteAccountCommand(IAccount obj)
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
            IAccount objDel = dorlaBexSystem.Accounts[this.obj.Id];
            if (objDel == null)
            {
                throw new RecordNotFoundException("Account");
            }
            else
            {
                return dorlaBexSystem.Accounts.Remove(objDel);
            }
        }

        /// <summary>
        /// Object Variable (IAccount)
        /// </summary>
        private IAccount obj;

    }
}
