using System;
using System.Linq;
using Bamboo.Prevalence;
using Qualetec.ComplextType;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common.Exceptions;
using Qualetec.Validation;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    /// <summary>
    /// System state update command for changing application state.
    /// This command adds a user credential.
    /// </summary>   
    [Serializable]
    internal class AddUserCredentialCommand : ICommand
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AddUserCredentialCommand" /> class.
        /// </summary>
        /// <param name="obj">IUserCredential obj</param>
        internal AddUserCredentialCommand(IUserCredential obj)
        {
            ValidationHelper.EnsureFieldValid(obj);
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

            if ((system as DorlaBexSystem).UserCredentials.Contains(obj))
            {
                throw new DuplicateRecordException("Duplicate user not allowed");
            }


            dorlaBexSystem.UserCredentials.Add(obj);
            return true;
        }

        /// <summary>
        /// Object Variable (IUserCredential)
        /// </summary>
        private IUserCredential obj;
    }
}
