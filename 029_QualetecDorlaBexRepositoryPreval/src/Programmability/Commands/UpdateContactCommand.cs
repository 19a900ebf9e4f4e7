/*
 * Updates the contact stored under the supplied object's Id, validating the object at
 * construction, and passes the incoming and stored records to Helper.Convert.
 */
using System;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common;
using Qualetec.Validation;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    [Serializable]
    public class UpdateContactCommand : ICommand
    {
        private readonly IContact obj;

        public UpdateContactCommand(IContact obj)
        {
            ValidationHelper.EnsureFieldValid(obj);
            this.obj = obj;
        }

        object ICommand.Execute(object system)
        {
            var theSystem = system as DorlaBexSystem;

            var objForModify = theSystem.Contacts[obj.Id];

            if (objForModify == null)
                throw new ArgumentException("Contact not found.");

            Helper.Convert(obj, objForModify);

            // Returns the incoming object, not the stored record, and not true as most sibling
            // update commands do, so callers get back what they passed in.
            return obj;
        }
    }
}
