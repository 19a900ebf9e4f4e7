/*
 * Deletes one line item from the prevalent DorlaBexSystem and reverses its effect on the linked
 * product inventory record. Execute confirms the line item exists, then adjusts inventory, and
 * only then removes the line item. UpdateProductInventory picks the inventory item by ProductId
 * and sends it to one of three helpers chosen by the line item type. Each helper changes one
 * quantity and copies UpdatedBy and UpdatedDate. Every quantity and audit value comes from the obj
 * given to the constructor, not from the stored line item.
 */
using Qualetec.DorlaBex.Domain.Collections;
using System;
using Qualetec.DorlaBex.Model;
using System.Linq;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Repository.Prevalence.Exceptions;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    [Serializable]
    public class DeleteLineItemCommand : ICommand
    {
        private ILineItem obj;

        public DeleteLineItemCommand(ILineItem obj)
        {
            this.obj = obj;
        }

        #region ICommand Members

        object ICommand.Execute(object system)
        {

            DorlaBexSystem theSystem = system as DorlaBexSystem;

            var lineItem = theSystem.LineItems[obj.Id];
            if (lineItem == null)
                throw new RecordNotFoundException("LineItem");

            // This runs after the not-found check, so a missing line item leaves inventory
            // untouched.
            UpdateProductInventory(theSystem);

            return theSystem.LineItems.Remove(lineItem);
        }

        private void UpdateProductInventory(DorlaBexSystem theSystem)
        {

            IProductInventoryItem inventoryItem = null;
            // With no ProductId, or no inventory record with that Id, there is nothing to adjust.
            if (obj.ProductId.HasValue)
                inventoryItem = theSystem.ProductInventories.FirstOrDefault(i => i.Id == obj.ProductId);
            if (inventoryItem == null)
                return;

            var lineItemType = (TordeMex.LineItemType)obj.LineItemType;
            // Any line item type outside these three cases leaves inventory unchanged.
            switch (lineItemType)
            {
                case TordeMex.LineItemType.PurchaseOrder:
                    UpdateProductOnOrder(inventoryItem);
                    break;
                case TordeMex.LineItemType.WorkOrder:
                    UpdateProductOnWorkOrder(inventoryItem);
                    break;
                case TordeMex.LineItemType.Invoice:
                    UpdateProductOnInvoiced(inventoryItem);
                    break;
            }
        }

        private void UpdateProductOnOrder(IProductInventoryItem item)
        {
            // A null Quantity counts as zero. For example, QtyOnOrder 10 with Quantity 3 becomes
            // 7.
            item.QtyOnOrder = item.QtyOnOrder - (obj.Quantity ?? 0);

            item.UpdatedBy = obj.UpdatedBy;
            item.UpdatedDate = obj.UpdatedDate;
        }

        private void UpdateProductOnWorkOrder(IProductInventoryItem item)
        {
            // Work order quantities come off QtyAllocated. For example, QtyAllocated 4 with
            // Quantity 1 becomes 3.
            item.QtyAllocated = item.QtyAllocated - (obj.Quantity ?? 0);

            item.UpdatedBy = obj.UpdatedBy;
            item.UpdatedDate = obj.UpdatedDate;
        }

        private void UpdateProductOnInvoiced(IProductInventoryItem item)
        {
            // An invoiced quantity is added back to stock. For example, QoH 5 with Quantity 3
            // becomes 8.
            item.QoH = item.QoH + (obj.Quantity ?? 0);

            item.UpdatedBy = obj.UpdatedBy;
            item.UpdatedDate = obj.UpdatedDate;
        }

        #endregion

    }
}
