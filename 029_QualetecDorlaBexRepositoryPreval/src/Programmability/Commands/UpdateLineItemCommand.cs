/*
 * A Bamboo.Prevalence command that applies an edited line item to the stored line item with the
 * same Id in the DorlaBexSystem. Execute looks the stored item up, raises RecordNotFoundException
 * when it is absent, passes both objects to Helper.Convert and returns true. The private inventory
 * helpers work out stock deltas between the stored line item and the incoming one. They need the
 * stored values unchanged: once Helper.Convert has copied the incoming values in, old and new
 * quantities would cancel out.
 */
using System;
using System.Linq;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Domain.DomainObjects;
using Qualetec.DorlaBex.Service.Common;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Service.Common.Exceptions;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{


    [System.Serializable]
    public class UpdateLineItemCommand : ICommand
    {
        private ILineItem obj;
        public UpdateLineItemCommand(ILineItem obj)
        {
            this.obj = obj;
        }


        object ICommand.Execute(object system)
        {
            ILineItem item = (system as DorlaBexSystem).LineItems[obj.Id];
            if (item == null)
                throw new RecordNotFoundException("LineItem");

            UpdateLineItem(item);

            return true;
        }

        /// <summary>
        /// Finds the product by ProductId and routes on the line item type. A missing ProductId, an
        /// unknown product or any type other than the three handled leaves stock unchanged.
        /// </summary>
        private void UpdateProductInventory(ILineItem existing, DorlaBexSystem theSystem)
        {
            IProductInventoryItem product = null;
            if (existing.ProductId.HasValue)
                product = theSystem.ProductInventories.FirstOrDefault(i => i.Id == existing.ProductId);
            if (product == null)
                return;
            switch ((TordeMex.LineItemType)existing.LineItemType)
            {
                case TordeMex.LineItemType.WorkOrder:
                    UpdateProductOnWorkOrder(existing, product);
                    break;
                case TordeMex.LineItemType.PurchaseOrder:
                    UpdateProductOnOrder(existing, product);
                    break;
                case TordeMex.LineItemType.Invoice:
                    UpdateProductOnInvoiced(existing, product);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Replaces the old ordered quantity with the new one, then moves received units from
        /// on-order to on-hand. Example: on-order 10, old 4, new 6, received 2 gives 10-4+6-2=10,
        /// and on-hand 5 becomes 7. A null quantity counts as 0.
        /// </summary>
        private void UpdateProductOnOrder(ILineItem existing, IProductInventoryItem item)
        {
            item.QtyOnOrder = item.QtyOnOrder - (existing.Quantity ?? 0);
            item.QtyOnOrder = item.QtyOnOrder + (obj.Quantity ?? 0);
            item.QtyOnOrder = item.QtyOnOrder - (obj.QtyReceived ?? 0);
            item.QoH = item.QoH + (obj.QtyReceived ?? 0);
            item.UpdatedBy = obj.UpdatedBy;
            item.UpdatedDate = obj.UpdatedDate;
        }
        /// <summary>
        /// Swaps the old quantity for the new one in the allocation. Example: allocated 8, old 3,
        /// new 5 gives 8-3+5=10.
        /// </summary>
        private void UpdateProductOnWorkOrder(ILineItem existing, IProductInventoryItem item)
        {
            item.QtyAllocated = item.QtyAllocated - (existing.Quantity ?? 0);
            item.QtyAllocated = item.QtyAllocated + (obj.Quantity ?? 0);
            item.UpdatedBy = obj.UpdatedBy;
            item.UpdatedDate = obj.UpdatedDate;
        }
        /// <summary>
        /// Puts the old invoiced quantity back on hand and takes away the new one. Example: on-hand
        /// 20, old 2, new 5 gives 20+2-5=17.
        /// </summary>
        private void UpdateProductOnInvoiced(ILineItem existing, IProductInventoryItem item)
        {
            item.QoH = item.QoH + (existing.Quantity ?? 0);
            item.QoH = item.QoH - (obj.Quantity ?? 0);
            item.UpdatedBy = obj.UpdatedBy;
            item.UpdatedDate = obj.UpdatedDate;
        }

        private void UpdateLineItem(ILineItem existing)
        {
            Helper.Convert(obj, existing);
        }
    }
}
