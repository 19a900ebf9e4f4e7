/*
 * Carries one line item as a data contract. It holds product identity and description, pricing and
 * tax amounts, quantities, integer classification codes, links to a category, supplier and related
 * line, and a Sequence. Most setters store a value only when it differs and then pass their own
 * name to NotifyPropertyChanged. The exceptions are Discount, which notifies on every assignment,
 * ActionId and ProductId, which are plain auto-properties, and Ticked, which is left out of
 * serialization. Prices and quantities are nullable decimals that this class never combines, so no
 * line total is derived here.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Service.Common.DTO
{
    [DataContract]
    public class LineItem : DataTransferObject, ILineItem
    {
        string _productCode;
        string _partNumber;
        string _productDescription;
        string _unit;
        Guid? _categoryId;
        int? _priceTypeId;
        decimal? _pricingTypePercentage;
        /// <summary>
        /// Amounts are decimal?, so null stays distinct from 0 and the setters treat a move between
        /// them as a change.
        /// </summary>
        decimal? _unitCost;
        decimal? _unitSell;
        decimal? _taxAmount;
        decimal? _discount;

        Guid? _supplierId;

        int _lineItemType;

        decimal? _quantity;

        /// <summary>
        /// RelatedLineItemId is only an id. Nothing here checks that it names an existing line or
        /// differs from this item's own Id.
        /// </summary>
        Guid? _relatedLineItemId;

        int _taxType;

        int _lineItemSubType;
        bool _ticked;

        decimal? _qtyReceived;

        int _costingType;

        /// <summary>
        /// Ticked lacks DataMember, so it is never serialized and exists only on the local
        /// instance.
        /// </summary>
        public bool Ticked
        {
            get { return _ticked; }
            set
            {
                if (_ticked != value)
                {
                    _ticked = value;
                    NotifyPropertyChanged("Ticked");
                }
            }
        }

        [DataMember]
        public Guid ActionId { get; set; }

        [DataMember]
        public Guid? ProductId { get; set; }

        /// <summary>
        /// The StringLength limits (50 here and on PartNumber, 20 on Unit) are validator metadata
        /// that the setters don't enforce.
        /// </summary>
        [DataMember]
        [StringLength(50)]
        public string ProductCode
        {
            get { return _productCode; }
            set
            {
                if (_productCode != value)
                {
                    _productCode = value;
                    NotifyPropertyChanged("ProductCode");
                }
            }
        }

        [DataMember]
        [StringLength(50)]
        public string PartNumber
        {
            get { return _partNumber; }
            set
            {
                if (_partNumber != value)
                {
                    _partNumber = value;
                    NotifyPropertyChanged("PartNumber");
                }
            }
        }

        /// <summary>
        /// Required on ProductDescription is not met by a fresh CreateNew instance, because the
        /// description starts as null.
        /// </summary>
        [DataMember]
        [Required]
        public string ProductDescription
        {
            get { return _productDescription; }
            set
            {
                if (_productDescription != value)
                {
                    _productDescription = value;
                    NotifyPropertyChanged("ProductDescription");
                }
            }
        }

        [DataMember]
        [StringLength(20)]
        public string Unit
        {
            get { return _unit; }
            set
            {
                if (_unit != value)
                {
                    _unit = value;
                    NotifyPropertyChanged("Unit");
                }
            }
        }

        [DataMember]
        public Guid? CategoryId
        {
            get { return _categoryId; }
            set
            {
                if (_categoryId != value)
                {
                    _categoryId = value;
                    NotifyPropertyChanged("CategoryId");
                }
            }
        }

        [DataMember]
        public int? PriceTypeId
        {
            get { return _priceTypeId; }
            set
            {
                if (_priceTypeId != value)
                {
                    _priceTypeId = value;
                    NotifyPropertyChanged("PriceTypeId");
                }
            }
        }

        [DataMember]
        public decimal? PricingTypePercentage
        {
            get { return _pricingTypePercentage; }
            set
            {
                // Lifted decimal? comparison that ignores scale: null to 0 notifies, but 15.0 to
                // 15.00 counts as unchanged and keeps the old scale.
                if (_pricingTypePercentage != value)
                {
                    _pricingTypePercentage = value;
                    NotifyPropertyChanged("PricingTypePercentage");
                }
            }
        }


        [DataMember]
        public decimal? UnitCost
        {
            get { return _unitCost; }
            set
            {
                if (_unitCost != value)
                {
                    _unitCost = value;
                    NotifyPropertyChanged("UnitCost");
                }
            }
        }

        [DataMember]
        public decimal? UnitSell
        {
            get { return _unitSell; }
            set
            {
                if (_unitSell != value)
                {
                    _unitSell = value;
                    NotifyPropertyChanged("UnitSell");
                }
            }
        }

        [DataMember]
        public decimal? TaxAmount
        {
            get { return _taxAmount; }
            set
            {
                if (_taxAmount != value)
                {
                    _taxAmount = value;
                    NotifyPropertyChanged("TaxAmount");
                }
            }
        }

        [DataMember]
        public decimal? Discount
        {
            get { return _discount; }
            set
            {
                // Unlike the other setters, there is no equality check here, so reassigning the
                // same discount still calls NotifyPropertyChanged.
                _discount = value;
                NotifyPropertyChanged("Discount");
            }
        }

        [DataMember]
        public Guid? SupplierId
        {
            get { return _supplierId; }
            set
            {
                if (_supplierId != value)
                {
                    _supplierId = value;
                    NotifyPropertyChanged("SupplierId");
                }
            }
        }

        [DataMember]
        public int LineItemType
        {
            get { return _lineItemType; }
            set
            {
                if (_lineItemType != value)
                {
                    _lineItemType = value;
                    NotifyPropertyChanged("LineItemType");
                }
            }
        }

        [DataMember]
        public int LineItemSubType
        {
            get { return _lineItemSubType; }
            set
            {
                if (_lineItemSubType != value)
                {
                    _lineItemSubType = value;
                    NotifyPropertyChanged("LineItemSubType");
                }
            }
        }

        [DataMember]
        public decimal? Quantity
        {
            get { return _quantity; }
            set
            {
                // The same rules apply as for the other decimal? fields: for example, going from
                // null to 0 notifies, while going from 2.0 to 2.00 is ignored.
                if (_quantity != value)
                {
                    _quantity = value;
                    NotifyPropertyChanged("Quantity");
                }
            }
        }

        [DataMember]
        public decimal? QtyReceived
        {
            get { return _qtyReceived; }
            set
            {
                if (_qtyReceived != value)
                {
                    _qtyReceived = value;
                    NotifyPropertyChanged("QtyReceived");
                }
            }
        }

        [DataMember]
        public Guid? RelatedLineItemId
        {
            get { return _relatedLineItemId; }
            set
            {
                if (_relatedLineItemId != value)
                {
                    _relatedLineItemId = value;
                    NotifyPropertyChanged("RelatedLineItemId");
                }
            }
        }

        /// <summary>
        /// TaxType, CostingType and the two LineItem type codes are bare ints, so any integer is
        /// stored without range checks.
        /// </summary>
        [DataMember]
        public int TaxType
        {
            get
            {
                return _taxType;
            }
            set
            {
                if (_taxType != value)
                {
                    _taxType = value;
                    NotifyPropertyChanged("TaxType");
                }
            }
        }

        [DataMember]
        public int CostingType
        {
            get { return _costingType; }
            set
            {
                
                if (_costingType != value)
                {
                    _costingType = value;
                    NotifyPropertyChanged("CostingType");
                }
            }
        }

        /// <summary>
        /// _sequence is declared beside its property rather than with the other fields and starts
        /// at 0. Lines created by CreateNew therefore all share Sequence 0 until they are
        /// renumbered.
        /// </summary>
        int _sequence;

        [DataMember]
        public int Sequence
        {
            get { return _sequence; }
            set
            {
                
                if (_sequence != value)
                {
                    _sequence = value;
                    NotifyPropertyChanged("Sequence");
                }
            }
        }

        /// <summary>
        /// Only Id is set. The integer codes and Sequence start at 0, every nullable amount starts
        /// as null, and ActionId is Guid.Empty.
        /// </summary>
        public static LineItem CreateNew()
        {
            return new LineItem()
                {
                    Id = Guid.NewGuid()
                };
        }
    }
}
