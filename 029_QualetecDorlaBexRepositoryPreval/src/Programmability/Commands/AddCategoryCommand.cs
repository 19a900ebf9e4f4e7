/*
 * Command that validates an item category when it is built and adds it to
 * DorlaBexSystem.ItemCategories on Execute. A category whose name matches an existing one is
 * rejected with DuplicateRecordException. On success, Execute returns true.
 */
using System;
using System.Linq;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Service.Common.Exceptions;
using Qualetec.Validation;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    [Serializable]
    public class AddCategoryCommand : ICommand
    {
        private IItemCategory obj;

        public AddCategoryCommand(IItemCategory obj)
        {
            ValidationHelper.EnsureFieldValid(obj);
            this.obj = obj;
        }

        #region ICommand Members

        object ICommand.Execute(object system)
        {
            var s = system as DorlaBexSystem;

            // Names are compared with InvariantCultureIgnoreCase, so adding "Tools" throws when
            // "TOOLS" is already stored.
            if ((system as DorlaBexSystem).ItemCategories.FirstOrDefault(c => c.CategoryName.Equals(obj.CategoryName, StringComparison.InvariantCultureIgnoreCase)) != null)
            {
                throw new DuplicateRecordException("Category");
            }
            
            s.ItemCategories.Add(obj);
            return true;
        }

        #endregion
    }
}
