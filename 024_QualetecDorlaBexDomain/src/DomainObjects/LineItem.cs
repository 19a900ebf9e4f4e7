/*
 * Serializable line item within a transaction, holding product, pricing, tax, quantity and
 * supplier details plus links to an action, product, category and another line item. Most amounts
 * are nullable decimals, so null (not given) stays distinct from zero. No price, tax or discount
 * is computed here: each value is stored as given and callers keep them consistent. Only
 * PartNumber goes through the base Set helper with its property name; every other setter writes
 * its field directly.
 */
using System;
using Qualetec.DorlaBex.Model;
using System.ComponentModel.DataAnnotations;

namespace Qualetec.DorlaBex.Domain.DomainObjects
{
    /// <summary>
    /// Represents line items that belong to transaction.
    /// </summary>
    [Serializable]
    public class LineItem : DomainObject, ILineItem
    {
        /// <summary>
        /// The nullable fields default to null, and the Guid and int fields to Guid.Empty and 0,
        /// until set.
        /// </summary>
        private string _productCode;
        private string _partNumber;
        private string _productDescription;
        private string _unit;
        private Guid? _categoryId;
        private int? _priceTypeId;
        private decimal? _pricingTypePercentage;
        private decimal? _unitCost;
        private decimal? _unitSell;
        private decimal? _taxAmount;
        private decimal? _discount;
        private Guid? _supplierId;
        private int _lineItemType;
        private decimal? _quantity;
        private Guid? _relatedLineItemId;
        private Guid _actionId;
        private int _taxType;
        private int _lineItemSubType;
        private Guid? _productId;
        private decimal? _qtyReceived;
        private int _costingType;
        private int _sequence;

        public Guid ActionId
        {
            get { return _actionId; }
            set { _actionId = value; }
        }

        /// <summary>
        /// Nullable, so a line need not refer to a stored product and can rely on its own code and
        /// description.
        /// </summary>
        public Guid? ProductId
        {
            get { return _productId; }
            set { _productId = value; }
        }

        [StringLength(50)]
        public string ProductCode
        {
            get
            {
                return _productCode;
            }
            set
            {
                _productCode = value;
            }
        }

        /// <summary>
        /// The one setter routed through Set(ref field, value, name), so whatever the base class
        /// does on change applies to part number alone.
        /// </summary>
        [StringLength(50)]
        public string PartNumber
        {
            get
            {
                return _partNumber;
            }
            set
            {
                Set(ref _partNumber, value, "PartNumber");
            }
        }

        /// <summary>
        /// Required under DataAnnotations validation only; the setter accepts null or empty.
        /// </summary>
        [Required]
        public string ProductDescription
        {
            get
            {
                return _productDescription;
            }
            set
            {
                _productDescription = value;
            }
        }

        /// <summary>
        /// Capped at 20 characters, against 50 for product code and part number.
        /// </summary>
        [StringLength(20)]
        public string Unit
        {
            get
            {
                return _unit;
            }
            set
            {
                _unit = value;
            }
        }
        public Guid? CategoryId
        {
            get
            {
                return _categoryId;
            }
            set
            {
                _categoryId = value;
            }
        }

        public int? PriceTypeId
        {
            get
            {
                return _priceTypeId;
            }
            set
            {
                _priceTypeId = value;
            }
        }

        /// <summary>
        /// Stored independently of PriceTypeId, UnitCost and UnitSell; nothing here derives a sell
        /// price from it.
        /// </summary>
        public decimal? PricingTypePercentage
        {
            get
            {
                return _pricingTypePercentage;
            }
            set
            {
                _pricingTypePercentage = value;
            }
        }
        public decimal? UnitCost
        {
            get
            {
                return _unitCost;
            }
            set
            {
                _unitCost = value;
            }
        }

        public decimal? UnitSell
        {
            get
            {
                return _unitSell;
            }
            set
            {
                _unitSell = value;
            }
        }

        /// <summary>
        /// Held as given rather than derived from UnitSell, Quantity or TaxType; with unit sell 10,
        /// quantity 3 and tax 4.50, the object keeps 4.50 even if those inputs change.
        /// </summary>
        public decimal? TaxAmount
        {
            get
            {
                return _taxAmount;
            }
            set
            {
                _taxAmount = value;
            }
        }

        public decimal? Discount
        {
            get
            {
                return _discount;
            }
            set
            {
                _discount = value;
            }
        }

        public Guid? SupplierId
        {
            get
            {
                return _supplierId;
            }
            set
            {
                _supplierId = value;
            }
        }

        public int LineItemType
        {
            get
            {
                return _lineItemType;
            }
            set
            {
                _lineItemType = value;
            }
        }

        public int LineItemSubType
        {
            get
            {
                return _lineItemSubType;
            }
            set
            {
                _lineItemSubType = value;
            }
        }

        public decimal? Quantity
        {
            get
            {
                return _quantity;
            }
            set
            {
                _quantity = value;
            }
        }

        /// <summary>
        /// Tracked separately from Quantity, so a line ordered at 5 can show 2 received, with no
        /// check that received stays at or below ordered.
        /// </summary>
        public decimal? QtyReceived
        {
            get
            {
                return _qtyReceived;
            }
            set
            {
                _qtyReceived = value;
            }
        }

        /// <summary>
        /// Reference to another line item by id; nothing here checks that it exists or differs from
        /// this item's own Id.
        /// </summary>
        public Guid? RelatedLineItemId
        {
            get
            {
                return _relatedLineItemId;
            }
            set
            {
                _relatedLineItemId = value;
            }
        }

        public int TaxType
        {
            get
            {
                return _taxType;
            }
            set
            {
                _taxType = value;
            }
        }

        public int CostingType
        {
            get
            {
                return _costingType;
            }
            set
            {
                _costingType = value;
            }
        }

        /// <summary>
        /// Plain int ordering value defaulting to 0; nothing here keeps it unique among lines.
        /// </summary>
        public int Sequence
        {
            get { return _sequence; }
            set { _sequence = value; }
        }
    }
}
