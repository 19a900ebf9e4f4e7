/*
 * Links a product to a supplier by their Guid ids and records the cost from that supplier, as
 * three plain settable properties with no validation attributes.
 */
using System;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Domain.DomainObjects
{
    [Serializable]
    public class ProductSupplier : DomainObject, IProductSupplier
    {
        private Guid _productId;
        private Guid _supplieId;
        private decimal _cost;

        public Guid ProductId
        {
            get { return _productId; }
            set { _productId = value; }
        }        

        public Guid SupplierId
        {
            get { return _supplieId; }
            set { _supplieId = value; }
        }

        /// <summary>
        /// This cost is separate from ProductItem.UnitCost; setting either one leaves the other
        /// untouched.
        /// </summary>
        public decimal Cost
        {
            get { return _cost; }
            set { _cost = value; }
        }
        
    }
}
