/*
 * Serializable product record that ProductInventoryItem and ProductKitItem build on. Nearly every
 * property follows one pattern: the setter compares the new value with its backing field, and only
 * when they differ does it store the value and pass the property name to the inherited
 * NotifyPropertyChanged. Validation limits come from data annotations, and the setters do not
 * enforce them. CreateNew gives a fresh Guid Id and leaves every other member at its default.
 */
namespace Qualetec.DorlaBex.Service.Common.DTO
{
    using System;
    using global::System.Runtime.Serialization;
    using global::Qualetec.DorlaBex.Model;
    using global::System.ComponentModel.DataAnnotations;

    /// <summary>
    /// Derived contracts serialize these members before their own. Each member's contract name is
    /// its property name, so renaming a property changes what is sent and received.
    /// </summary>
    [DataContract]
    public class ProductItem : DataTransferObject, IProductItem
    {
        private string _productCode;
        private string _partNumber;
        private string _unit;
        private string _productDescription;
        private Guid? _categoryId;
        private string _barcode;
        private int _priceTypeId;
        private decimal _unitCost;
        private decimal _unitSell;
        private decimal _unitSell2;
        private decimal _unitSell3;
        private decimal _unitSell4;
		private Guid? _binLocation;
        private decimal _discount;
        private Guid? _defaultSupplierId;
        private bool _isDiscontinued;
        private decimal _pricingTypePercentage;
        private string _productWebsite;
        private int _productType;
        private int _taxType;
        private int _costingType;
        /// <summary>
        /// A nullable int, so a product may carry no unit of measure at all.
        /// </summary>
        private int? _unitOfMeasure;

        /// <summary>
        /// Required rejects null, empty or whitespace-only text when validation runs, and CreateNew
        /// leaves ProductCode null.
        /// </summary>
        [DataMember][Required][StringLength(50)]
        public string ProductCode
        {
            get { return _productCode; }
            set
            {
                // String != compares contents, not references, so assigning equal text built
                // elsewhere neither stores it nor notifies.
                if (_productCode != value)
                {
                    _productCode = value;
                    // The compiler does not check this literal. If the property is renamed, the
                    // string must be changed with it, or the old name keeps being passed.
                    NotifyPropertyChanged("ProductCode");
                }
            }
        }

        [DataMember][StringLength(50)]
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
        /// The true flag on Obsolete makes any source reference to Unit a compile error. The
        /// DataMember attribute still keeps the member in the serialized contract.
        /// </summary>
        [Obsolete("depricated. Use Unit", true)]
        [DataMember][StringLength(20)]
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
        public int? UnitOfMeasure
        {
            get { return _unitOfMeasure; }
            set
            {
                // Lifted != on int? treats null and null as equal but null and 0 as different.
                // Setting 0 over null is therefore stored and notified.
                if (_unitOfMeasure != value)
                {
                    _unitOfMeasure = value;
                    NotifyPropertyChanged("UnitOfMeasure");
                }
            }
        }

        [DataMember][Required]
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
        public Guid? CategoryId
        {
            get { return _categoryId; }
            set
            {
                // Comparing Guid? values treats two nulls as equal, so clearing an already null
                // category does nothing.
                if (_categoryId != value)
                {
                    _categoryId = value;
                    NotifyPropertyChanged("CategoryId");
                }
            }
        }

        [DataMember][StringLength(100)]
        public string Barcode
        {
            get { return _barcode; }
            set
            {
                if (_barcode != value)
                {
                    _barcode = value;
                    NotifyPropertyChanged("Barcode");
                }
            }
        }

        [DataMember]
        public int PriceTypeId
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
        public decimal UnitCost
        {
            get { return _unitCost; }
            set
            {
                // Decimal equality ignores trailing zeros. Setting 10.00 over a stored 10.0 is no
                // change, so _unitCost keeps 10.0 and nothing is notified.
                if (_unitCost != value)
                {
                    _unitCost = value;
                    NotifyPropertyChanged("UnitCost");
                }
            }
        }

        /// <summary>
        /// UnitSell through UnitSell4 are four separate stored prices. Nothing here derives one
        /// from another, or from UnitCost, PricingTypePercentage or Discount.
        /// </summary>
        [DataMember]
        public decimal UnitSell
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
        public decimal UnitSell2
        {
            get { return _unitSell2; }
            set
            {
                if (_unitSell2 != value)
                {
                    _unitSell2 = value;
                    NotifyPropertyChanged("UnitSell2");
                }
            }
        }

        [DataMember]
        public decimal UnitSell3
        {
            get { return _unitSell3; }
            set
            {
                if (_unitSell3 != value)
                {
                    _unitSell3 = value;
                    NotifyPropertyChanged("UnitSell3");
                }
            }
        }

        [DataMember]
        public decimal UnitSell4
        {
            get { return _unitSell4; }
            set
            {
                if (_unitSell4 != value)
                {
                    _unitSell4 = value;
                    NotifyPropertyChanged("UnitSell4");
                }
            }
        }

        [DataMember]
        public decimal PricingTypePercentage
        {
            get { return _pricingTypePercentage; }
            set
            {
                if (_pricingTypePercentage != value)
                {
                    _pricingTypePercentage = value;
                    NotifyPropertyChanged("PricingTypePercentage");
                }
            }
        }

        /// <summary>
        /// A nullable Guid rather than text, so it may be left null.
        /// </summary>
        [DataMember]
        public Guid? BinLocation
        {
            get { return _binLocation; }
            set
            {
                if (_binLocation != value)
                {
                    _binLocation = value;
                    NotifyPropertyChanged("BinLocation");
                }
            }
        }

        [DataMember]
        public decimal Discount
        {
            get { return _discount; }
            set
            {
                if (_discount != value)
                {
                    _discount = value;
                    NotifyPropertyChanged("Discount");
                }
            }
        }

        [DataMember]
        public Guid? DefaultSupplierId
        {
            get { return _defaultSupplierId; }
            set
            {
                if (_defaultSupplierId != value)
                {
                    _defaultSupplierId = value;
                    NotifyPropertyChanged("DefaultSupplierId");
                }
            }
        }

        /// <summary>
        /// The 100-character limit is checked only when validation runs; this setter stores longer
        /// text unchanged.
        /// </summary>
        [DataMember][StringLength(100)]
        public string ProductWebsite
        {
            get { return _productWebsite; }
            set
            {
                if (_productWebsite != value)
                {
                    _productWebsite = value;
                    NotifyPropertyChanged("ProductWebsite");
                }
            }
        }

        [DataMember]
        public bool IsDiscontinued
        {
            get { return _isDiscontinued; }
            set
            {
                if (_isDiscontinued != value)
                {
                    _isDiscontinued = value;
                    NotifyPropertyChanged("IsDiscontinued");
                }
            }
        }

        [DataMember]
        public int ProductType
        {
            get { return _productType; }
            set
            {
                if (_productType != value)
                {
                    _productType = value;
                    NotifyPropertyChanged("ProductType");
                }
            }
        }

        [DataMember]
        public int TaxType
        {
            get { return _taxType; }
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
        /// An auto-property: unlike the members above, it stores the value without comparing it and
        /// passes no notification.
        /// </summary>
        [DataMember]
        public int InternalType { get; set; }

        /// <summary>
        /// Derived types reach this through their own name, as in ProductKitItem.CreateNew(), but
        /// still get a plain ProductItem. Only Id is set, so ProductCode and ProductDescription
        /// stay null and fail Required validation until assigned.
        /// </summary>
        public static ProductItem CreateNew()
        {
            return new ProductItem() {Id = Guid.NewGuid()};
        }
    }
}
