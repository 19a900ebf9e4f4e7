/*
 * Applies an edited kit item to the stored kit item with the same Id. Fields are validated in the
 * constructor, and success returns true.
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
    public class UpdateProductKitItemCommand : ICommand
    {
        private IProductKitItem obj;
        public UpdateProductKitItemCommand(IProductKitItem obj)
        {
            ValidationHelper.EnsureFieldValid(obj);
            this.obj = obj;
        }


        object ICommand.Execute(object system)
        {
            // A null lookup raises RecordNotFoundException before Helper.Convert runs, so nothing
            // changes for an unknown Id.
            IProductKitItem item = (system as DorlaBexSystem).ProductKitItems[obj.Id];
            if (item == null)
                throw new RecordNotFoundException("KitItem");

            Helper.Convert(obj, item);
            return true;
        }
    }
}
