/*
 * Internal prevalence command, constructible only within this assembly, that deletes a user
 * credential by Id and throws RecordNotFoundException when the lookup returns null.
 */
using System;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository.Prevalence.Exceptions;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    [Serializable]
    internal class DeleteUserCredentialCommand : ICommand
    {
        private IUserCredential obj;
        internal DeleteUserCredentialCommand(IUserCredential obj)
        {
            this.obj = obj;
        }

        object ICommand.Execute(object system)
        {
            var theSystem = (system as DorlaBexSystem);
            var user = theSystem.UserCredentials[obj.Id];

            if (user==null)
            {
                throw new RecordNotFoundException("User not found");
            }

            // The stored instance found by Id, not the captured argument, is what gets passed to
            // Remove.
            return theSystem.UserCredentials.Remove(user);
        }
    }
}
