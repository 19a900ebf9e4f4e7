/*
 * Deletes one purchase order from the prevalent DorlaBexSystem, looked up by the Id of the order
 * passed to the constructor.
 */
using Qualetec.DorlaBex.Domain.Collections;
using System;
using Qualetec.DorlaBex.Model;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Repository.Prevalence.Exceptions;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    [Serializable]
    public class DeletePurchaseOrder : ICommand
    {
        private IPurchaseOrder obj;

        public DeletePurchaseOrder(IPurchaseOrder obj)
        {
            this.obj = obj;
        }

        #region ICommand Members

        object ICommand.Execute(object system)
        {
            DorlaBexSystem theSystem = system as DorlaBexSystem;

            // A null lookup throws RecordNotFoundException before any change. Otherwise Remove's
            // return value becomes the command's result.
            IPurchaseOrder oldObject = theSystem.PurchaseOrders[obj.Id];
            if (oldObject == null)
                throw new RecordNotFoundException("Purchase order not found");

            return theSystem.PurchaseOrders.Remove(oldObject);
        }
        #endregion
    }
}
