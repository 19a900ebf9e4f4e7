/*
 * Prevalence command that adds an IProductItem to ProductItems and returns true, or throws
 * DuplicateRecordException if that Id is already stored.
 */
using System;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common.Exceptions;
using Qualetec.Validation;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    [Serializable]
    public class AddProductItemCommand : ICommand
    {
        private IProductItem obj;

        public AddProductItemCommand(IProductItem obj)
        {
            ValidationHelper.EnsureFieldValid(obj);
            this.obj = obj;
        }

        #region ICommand Members

        /// <summary>
        /// Runs inside the prevalence engine against the DorlaBexSystem; nothing is added when the
        /// Id check fails, because the throw comes before Add.
        /// </summary>
        object ICommand.Execute(object system)
        {
            DorlaBexSystem theSystem = system as DorlaBexSystem;

            if (theSystem.ProductItems[obj.Id] != null)
                throw new DuplicateRecordException("Product Item");

            theSystem.ProductItems.Add(obj);
            return true;
        }

        #endregion
    }
}
