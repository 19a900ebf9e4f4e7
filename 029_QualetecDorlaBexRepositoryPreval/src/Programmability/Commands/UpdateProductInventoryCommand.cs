/*
 * Applies an edited inventory record to the stored record with the same Id and returns true.
 * Fields are validated in the constructor, and an unknown Id raises RecordNotFoundException.
 */
using System;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Domain.DomainObjects;
using Qualetec.DorlaBex.Service.Common;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Service.Common.Exceptions;
using Qualetec.Validation;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    [System.Serializable]
    public class UpdateProductInventoryCommand : ICommand
    {
        private IProductInventoryItem obj;
        public UpdateProductInventoryCommand(IProductInventoryItem obj)
        {
            ValidationHelper.EnsureFieldValid(obj);
            this.obj = obj;
        }


        object ICommand.Execute(object system)
        {
            // The incoming quantities go straight to Helper.Convert as given. Nothing here works
            // them out from line items.
            IProductInventoryItem item = (system as DorlaBexSystem).ProductInventories[obj.Id];
            if (item == null)
                throw new RecordNotFoundException("Product Item not found");

            Helper.Convert(obj, item);
            return true;
        }
    }
}
