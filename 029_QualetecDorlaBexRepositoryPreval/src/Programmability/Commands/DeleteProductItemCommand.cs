/*
 * Deletes a product item from the prevalent DorlaBexSystem. For items whose ProductType is 1, it
 * also deletes the inventory record stored under the same Id.
 */
using Qualetec.DorlaBex.Domain.Collections;
using System;
using Qualetec.DorlaBex.Model;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Repository.Prevalence.Exceptions;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    [Serializable]
	public class DeleteProductItemCommand : ICommand
	{
        private IProductItem obj;

		public DeleteProductItemCommand(IProductItem obj)
        {
            this.obj = obj;
        }

        #region ICommand Members

        object ICommand.Execute(object system)
        {
            DorlaBexSystem theSystem = system as DorlaBexSystem;

            IProductItem oldObject = theSystem.ProductItems[obj.Id];
            if (oldObject == null)
                throw new RecordNotFoundException("Product item not found");

            // The inventory removal runs only after the product item is confirmed to exist, and
            // before the product item itself is removed.
            DeleteProductInventory(theSystem);
            theSystem.ProductItems.Remove(oldObject);
            return true;
        }
        #endregion

        private void DeleteProductInventory(DorlaBexSystem theSystem)
        { 
            // The type test reads the caller's obj, not the stored product item, and the inventory
            // record is looked up by that product item's Id.
            if(obj.ProductType == 1)
            { 
                var productInventory = theSystem.ProductInventories[obj.Id];
                theSystem.ProductInventories.Remove(productInventory);
            }
        }
    }
}
