/*
 * Applies an edited product item to the stored product item with the same Id. Fields are validated
 * when the command is built.
 */
using System;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Domain.DomainObjects;
using Qualetec.DorlaBex.Service.Common;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Service.Common.Exceptions;
using Qualetec.ComplextType;
using Qualetec.Validation;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    [System.Serializable]
    public class UpdateProductItemCommand : ICommand
    {
        private IProductItem obj;
        public UpdateProductItemCommand(IProductItem obj)
        {
            ValidationHelper.EnsureFieldValid(obj);
            this.obj = obj;
        }


        object ICommand.Execute(object system)
        {
            // A null lookup stops the command with RecordNotFoundException before any field
            // changes, so a failed update leaves the stored item as it was.
            IProductItem item = (system as DorlaBexSystem).ProductItems[obj.Id];
            if (item == null)
                throw new RecordNotFoundException("Product Item not found");

            Helper.Convert(obj, item);
            return true;
        }

    }
}
