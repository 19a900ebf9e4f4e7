/*
 * Serializable part line belonging to an order through OrderId, with descriptive text, an int
 * quantity and three decimal amounts. All setters write fields directly, and nothing links the
 * money values; the order's own totals are not updated from its parts.
 */
using System;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Domain.DomainObjects
{
    [Serializable]
    public class PartsTraderOrderPart : DomainObject, IPartsTraderOrderPart
    {
        private string _comment;
        private decimal _gst;
        private Guid _orderId;
        private string _partCondition;
        private string _partDescription;
        private string _partIdentifier;
        private int _quntity;
        private string _supplierCode;
        private decimal _totalCost;
        private decimal _unitPrice;

        public string Comment
        {
            get
            {
                return _comment;
            }
            set
            {
                _comment = value;
            }
        }

        /// <summary>
        /// Stored apart from TotalCost and UnitPrice.
        /// </summary>
        public decimal GST
        {
            get
            {
                return _gst;
            }
            set
            {
                _gst = value;
            }
        }

        /// <summary>
        /// Refers to the owning order by Guid; it is Guid.Empty until set, and nothing here checks
        /// that the order exists.
        /// </summary>
        public Guid OrderId
        {
            get
            {
                return _orderId;
            }
            set
            {
                _orderId = value;
            }
        }

        public string PartCondition
        {
            get
            {
                return _partCondition;
            }
            set
            {
                _partCondition = value;
            }
        }

        public string PartDescription
        {
            get
            {
                return _partDescription;
            }
            set
            {
                _partDescription = value;
            }
        }

        public string PartIdentifier
        {
            get
            {
                return _partIdentifier;
            }
            set
            {
                _partIdentifier = value;
            }
        }

        /// <summary>
        /// Backed by _quntity; as an int it cannot hold fractional quantities, unlike the nullable
        /// decimal on line items.
        /// </summary>
        public int Quantity
        {
            get
            {
                return _quntity;
            }
            set
            {
                _quntity = value;
            }
        }

        public string SupplierCode
        {
            get
            {
                return _supplierCode;
            }
            set
            {
                _supplierCode = value;
            }
        }

        /// <summary>
        /// Not computed from UnitPrice and Quantity: a part at 12.50 by 4 keeps whatever total the
        /// caller sets, which is 50 only if it was set that way.
        /// </summary>
        public decimal TotalCost
        {
            get
            {
                return _totalCost;
            }
            set
            {
                _totalCost = value;
            }
        }

        public decimal UnitPrice
        {
            get
            {
                return _unitPrice;
            }
            set
            {
                _unitPrice = value;
            }
        }
    }
}
