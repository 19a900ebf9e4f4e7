/*
 * Updates the entity contact stored under the supplied object's Id through Helper.Convert; no
 * validation runs at construction.
 */
using System;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    [Serializable]
    public class UpdateEntityContactCommand : ICommand
    {
        private readonly IEntityContact obj;

        public UpdateEntityContactCommand(IEntityContact obj)
        {
            this.obj = obj;
        }

        object ICommand.Execute(object system)
        {
            var theSystem = system as DorlaBexSystem;

            var objForModify = theSystem.EntityContacts[obj.Id];

            // A missing record raises ArgumentException, and success returns the incoming object
            // rather than true.
            if (objForModify == null)
                throw new ArgumentException("EntityContact not found.");

            Helper.Convert(obj, objForModify);

            return obj;
        }
    }
}
