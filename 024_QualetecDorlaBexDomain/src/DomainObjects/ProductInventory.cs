/*
 * Holds the stock figures for a product (on hand, allocated, on order, available, and the minimum
 * order and re-order levels) as plain decimal properties on a serializable domain object. Every
 * setter assigns its field directly with no checks, so negative or inconsistent values are stored
 * as given.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Model;
using Qualetec.ComplextType;
using Qualetec.Auditor.Contract;
using Qualetec.ServiceFactory;

namespace Qualetec.DorlaBex.Domain.DomainObjects
{
    [Serializable]
    public class ProductInventory : DomainObject, IProductInventoryItem
    {
        private decimal _qoh;
        private decimal _qtyAllocated;
        private decimal _qtyAvailable;        
        private decimal _minimOrder;
        private decimal _minimReOrder;
        private decimal _qtyOnOrder;
             

        public decimal QoH
        {
            get { return _qoh; }
            set { _qoh = value; }
        }

        public decimal QtyAllocated
        {
            get { return _qtyAllocated; }
            set { _qtyAllocated = value; }
        }

        public decimal QtyOnOrder
        {
            get { return _qtyOnOrder; }
            set { _qtyOnOrder = value; }
        }

        /// <summary>
        /// Available is kept in its own field and set independently. Nothing here recomputes it
        /// from QoH, QtyAllocated or QtyOnOrder when those change.
        /// </summary>
        public decimal QtyAvailable
        {
            get { return _qtyAvailable; }
            set { _qtyAvailable = value; }
        }

        public decimal MinimumOrder
        {
            get { return _minimOrder; }
            set { _minimOrder = value; }
        }

        public decimal MinimumReOrder
        {
            get { return _minimReOrder; }
            set { _minimReOrder = value; }
        }
      
    }
}
