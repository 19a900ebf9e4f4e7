/*
 * Command that validates a contact when it is built and, on Execute, adds it to
 * DorlaBexSystem.Contacts with no duplicate check, returning the contact it was given.
 */
using System;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    [Serializable]
    public class AddContactCommand : ICommand
    {
        private IContact obj;

        public AddContactCommand(IContact obj)
        {
            Qualetec.Validation.ValidationHelper.EnsureFieldValid(obj);
            this.obj = obj;
        }

        #region ICommand Members

        object ICommand.Execute(object system)
        {
            (system as DorlaBexSystem).Contacts.Add(obj);
            return obj;
        }

        #endregion
    }
}
