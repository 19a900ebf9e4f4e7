/*
 * Serializable list row for a product. It carries category, tax type, product type, supplier and
 * location as strings, where ProductItem holds ids or int codes. Most setters store and notify
 * only when the value differs, while ProductTypeId and CategoryId are auto-properties with no
 * notification. It derives from DataTransferObject directly, not from ProductItem, so it inherits
 * none of ProductItem's members and implements no interface.
 */
namespace Qualetec.DorlaBex.Service.Common.DTO
{
    using System;
    using global::System.Runtime.Serialization;
    using Qualetec.DorlaBex.Model;

    /// <summary>
    /// Contract member names are the property names, so a client that reads these names stops
    /// matching if a property is renamed.
    /// </summary>
    [DataContract]
    public class ProductItemSummary : DataTransferObject
    {
        private string _supplierItemNumber;
        private string _productCode;
        private string _unit;
        private string _description;
        private string _category;
        private decimal _unitCost;
        private decimal _unitSell;
        private decimal _unitSell2;
        private decimal _unitSell3;
        private decimal _unitSell4;
        /// <summary>
        /// Held as text here, while ProductItem.TaxType is an int; the same holds for _productType.
        /// </summary>
        private string _taxType;
        private decimal _qtyAvailable;
        private string _location;
        private string _supplier;
        private string _productType;
        private decimal _minReOrder;

        [DataMember]
        public string SupplierItemNumber
        {
            get { return _supplierItemNumber; }
            set
            {
                // String != compares contents, so assigning equal text from another source neither
                // stores it nor notifies.
                if (_supplierItemNumber != value)
                {
                    _supplierItemNumber = value;
                    NotifyPropertyChanged("SupplierItemNumber");
                }
            }
        }

        [DataMember]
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
        public string Description
        {
            get { return _description; }
            set
            {
                if (_description != value)
                {
                    _description = value;
                    NotifyPropertyChanged("Description");
                }
            }
        }

        [DataMember]
        public string Category
        {
            get { return _category; }
            set
            {
                if (_category != value)
                {
                    _category = value;
                    NotifyPropertyChanged("Category");
                }
            }
        }

        [DataMember]
        public decimal UnitCost
        {
            get { return _unitCost; }
            set
            {
                // Decimal equality ignores scale. Setting 3.50 over a stored 3.5 is no change, so
                // the field keeps 3.5 and nothing is notified; the same holds for every decimal
                // member here.
                if (_unitCost != value)
                {
                    _unitCost = value;
                    NotifyPropertyChanged("UnitCost");
                }
            }
        }

        /// <summary>
        /// UnitSell through UnitSell4 are four separate values, and none is computed from UnitCost.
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
        public string TaxType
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

        /// <summary>
        /// A single stored figure: this row carries no QoH or allocation quantities it could be
        /// derived from.
        /// </summary>
        [DataMember]
        public decimal QtyAvailable
        {
            get { return _qtyAvailable; }
            set
            {
                if (_qtyAvailable != value)
                {
                    _qtyAvailable = value;
                    NotifyPropertyChanged("QtyAvailable");
                }
            }
        }

        [DataMember]
        public decimal MininumReOrder
        {
            get { return _minReOrder; }
            set { _minReOrder = value; NotifyPropertyChanged("MininumReOrder"); }
        }

        [DataMember]
        public string Location
        {
            get { return _location; }
            set
            {
                if (_location != value)
                {
                    _location = value;
                    NotifyPropertyChanged("Location");
                }
            }
        }

        [DataMember]
        public string Supplier
        {
            get { return _supplier; }
            set
            {
                if (_supplier != value)
                {
                    _supplier = value;
                    NotifyPropertyChanged("Supplier");
                }
            }
        }

        /// <summary>
        /// ProductTypeId below is a separate int that is set independently, and nothing here keeps
        /// the two in step.
        /// </summary>
        [DataMember]
        public string ProductType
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
        /// <summary>
        /// An auto-property, stored without comparison or notification, as is CategoryId.
        /// </summary>
        [DataMember]
        public int ProductTypeId
        {
            get;
            set; 
        }
        /// <summary>
        /// Nullable and independent of Category, so either one can be set without the other.
        /// </summary>
        [DataMember]
        public Guid? CategoryId { get; set; }
    }
    
}
