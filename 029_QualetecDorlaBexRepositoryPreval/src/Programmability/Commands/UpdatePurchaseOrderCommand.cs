/*
 * Applies an edited purchase order to the stored order with the same Id. An unknown Id raises
 * RecordNotFoundException.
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
    public class UpdatePurchaseOrderCommand : ICommand
    {
        private IPurchaseOrder obj;
        public UpdatePurchaseOrderCommand(IPurchaseOrder obj)
        {
            // Runs at construction, so invalid fields are rejected before the command is ever
            // executed against the system.
            ValidationHelper.EnsureFieldValid(obj);
            this.obj = obj;
        }


        object ICommand.Execute(object system)
        {
            IPurchaseOrder item = (system as DorlaBexSystem).PurchaseOrders[obj.Id];
            if (item == null)
                throw new RecordNotFoundException("Purchase Order");

            Helper.Convert(obj, item);
            return true;
        }
    }
}
