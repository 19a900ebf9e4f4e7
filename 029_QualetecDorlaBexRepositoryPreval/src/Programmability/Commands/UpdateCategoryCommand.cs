/*
 * Updates the item category stored under the supplied object's Id, validating the object with
 * ValidationHelper when the command is built. Execute passes the incoming and stored records to
 * Helper.Convert and returns true.
 */
using System;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common;
using Qualetec.DorlaBex.Service.Common.Exceptions;
using Qualetec.Validation;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    [Serializable]
    public class UpdateCategoryCommand : ICommand
    {
        private readonly IItemCategory obj;

        public UpdateCategoryCommand(IItemCategory obj)
        {
            ValidationHelper.EnsureFieldValid(obj);

            this.obj = obj;
        }

        object ICommand.Execute(object system)
        {
            var theSystem = system as DorlaBexSystem;

            var objForModify = theSystem.ItemCategories[obj.Id];

            // An unknown Id throws before anything is changed.
            if (objForModify == null)
                throw new RecordNotFoundException("Category");

            Helper.Convert(obj, objForModify);

            return true;
        }
    }
}
