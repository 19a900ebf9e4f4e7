/*
 * Deletes one product inventory record from the prevalent DorlaBexSystem, located by the Id of the
 * record given to the constructor.
 */
using Qualetec.DorlaBex.Domain.Collections;
using System;
using Qualetec.DorlaBex.Model;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Repository.Prevalence.Exceptions;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    [Serializable]
    public class DeleteProductInventoryCommand : ICommand
    {
        private IProductInventoryItem obj;

        public DeleteProductInventoryCommand(IProductInventoryItem obj)
        {
            this.obj = obj;
        }

        #region ICommand Members

        object ICommand.Execute(object system)
        {
            DorlaBexSystem theSystem = system as DorlaBexSystem;

            IProductInventoryItem oldObject = theSystem.ProductInventories[obj.Id];
            if (oldObject == null)
                throw new RecordNotFoundException("Product item not found");

            // Only the inventory record is removed; this command does not touch product items or
            // line items that refer to it.
            return theSystem.ProductInventories.Remove(oldObject);
        }
        #endregion
    }
}
