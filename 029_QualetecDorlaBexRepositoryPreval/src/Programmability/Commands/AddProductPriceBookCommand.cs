/*
 * Prevalence command that adds an IProductPriceBook to ProductPriceBooks unless that Id is taken,
 * in which case DuplicateRecordException is thrown.
 */
using System;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common.Exceptions;
using Qualetec.Validation;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    /// <summary>
    /// Serializable so the prevalence engine can write out the command together with the price book
    /// it holds.
    /// </summary>
    [Serializable]
    public class AddProductPriceBookCommand : ICommand
    {
        private IProductPriceBook obj;

        public AddProductPriceBookCommand(IProductPriceBook obj)
        {
            ValidationHelper.EnsureFieldValid(obj);
            this.obj = obj;
        }

        #region ICommand Members

        object ICommand.Execute(object system)
        {
            DorlaBexSystem theSystem = system as DorlaBexSystem;

            if (theSystem.ProductPriceBooks[obj.Id] != null)
                throw new DuplicateRecordException("product price book");

            theSystem.ProductPriceBooks.Add(obj);
            return true;
        }

        #endregion
    }
}
