/*
 * Updates a stored user credential as a prevalence command. The credential is validated when the
 * command is built. Execute then finds the stored credential by Id and passes it, with the
 * incoming one, to Helper.Convert. No uniqueness check is made.
 */
namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    #region NameSpaces

    using System;
    using Bamboo.Prevalence;
    using Qualetec.DorlaBex.Domain.Collections;
    using Qualetec.DorlaBex.Model;
    using Qualetec.DorlaBex.Service.Common;
    using Qualetec.Validation;

    #endregion

    [Serializable]
    internal class UpdateUserCredentialCommand : ICommand
    {
        private IUserCredential userCredential;
        internal UpdateUserCredentialCommand(IUserCredential userCredential)
        {
            ValidationHelper.EnsureFieldValid(userCredential);
            this.userCredential = userCredential;
        }

        object ICommand.Execute(object system)
        {
            // The as cast yields null for any system that is not a DorlaBexSystem, and the next
            // member access then throws.
            var theSystem = system as DorlaBexSystem;

            IUserCredential existing = theSystem.UserCredentials[userCredential.Id];
            if (existing == null)
            {
                // A credential Id with no stored match ends the command with
                // ArgumentNullException, not RecordNotFoundException.
                throw new ArgumentNullException("User not found");
            }

            Helper.Convert<IUserCredential, IUserCredential>(userCredential, existing);

            return true;
        }
    }
}
