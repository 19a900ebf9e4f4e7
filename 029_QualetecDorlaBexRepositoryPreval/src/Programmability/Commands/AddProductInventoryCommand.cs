/*
 * Prevalence command that adds an IProductInventoryItem to ProductInventories, throwing
 * DuplicateRecordException when an item with the same Id is already there.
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
    public class AddProductInventoryCommand : ICommand
    {
        private IProductInventoryItem obj;

        public AddProductInventoryCommand(IProductInventoryItem obj)
        {
            ValidationHelper.EnsureFieldValid(obj);
            this.obj = obj;
        }

        #region ICommand Members

        object ICommand.Execute(object system)
        {
            DorlaBexSystem theSystem = system as DorlaBexSystem;

            // A non-null lookup by Id means the record exists; the exception label is "Product
            // Item", the same label the product item command uses.
            if (theSystem.ProductInventories[obj.Id] != null)
                throw new DuplicateRecordException("Product Item");

            theSystem.ProductInventories.Add(obj);
            return true;
        }

        #endregion
    }
}
