/*
 * Describes a sellable product: its codes, description, category, barcode, cost and four sell
 * prices, supplier, discontinued flag and several integer type codes. Some setters pass through
 * the inherited Set helper with the property name, while the rest assign their fields directly.
 * The stock fields are obsolete as errors and marked NonSerialized, so they are not written out
 * when the item is serialized. Auditing is exposed only through the explicit IAuditable
 * implementation, which hands the item to a product auditor resolved at call time.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Qualetec.DorlaBex.Model;
using Qualetec.ServiceFactory;
using Qualetec.Validation;
using System.Data;
using Qualetec.Auditor.Contract;
using Qualetec.Auditor;

namespace Qualetec.DorlaBex.Domain.DomainObjects
{
    [Serializable]
    public class ProductItem : DomainObject, IProductItem, IAuditable
    {
        private string _productCode;
        private string _partNumber;
        /// <summary>
        /// Excluded from binary serialization, so a deserialized item has a null unit.
        /// UnitOfMeasure, which the obsolete attribute names as the replacement, is serialized.
        /// </summary>
        [NonSerialized] private string _unit; 
        private Nullable<int> _unitOfMeasure;
        private string _productDescription;
        private Nullable<Guid> _categoryId;
        private string _barcode;
        private int _priceTypeId;
        private decimal _unitCost;
        private decimal _unitSell;
        private decimal _unitSell2;
        private decimal _unitSell3;
        private decimal _unitSell4;
        /// <summary>
        /// The NonSerialized stock fields come back as zero after deserialization, and callers
        /// cannot compile against their error-obsolete properties.
        /// </summary>
        [NonSerialized]
        private decimal _qoh;
        [NonSerialized]
        private decimal _qtyAllocated;
        [NonSerialized]
        private decimal _qtyAvailable;
        private Nullable<Guid> _binLocation;
        private decimal _discount;
        [NonSerialized]
        private decimal _minimunOrder;
        [NonSerialized]
        private decimal _minimunReOrder;
        private Nullable<Guid> _defaultSupplierId;                                
        private bool _isDiscontinued;  
        private decimal _pricingTypePercentage;
        private string _productWebsite;
        private int _productType;
        private int _taxType;
        private int _costingType;
        private int _internalType;

       

        #region Properties
        /// <summary>
        /// Required rejects null, empty or whitespace-only codes, and StringLength caps them at 50
        /// characters. Both take effect only when the object is run through annotation validation.
        /// </summary>
        [Required]
        [StringLength(50)]
        public string ProductCode
        {
            get { return _productCode; }
            // Goes through the inherited Set helper with the property name as a string literal, so
            // renaming the property means updating this literal too.
            set { Set(ref _productCode,value, "ProductCode"); }
        }

        [StringLength(50)]
        public string PartNumber
        {
            get { return _partNumber; }
            set { Set(ref _partNumber, value, "PartNumber"); }
        }


        /// <summary>
        /// With the error flag set to true, any code that reads or writes Unit fails to compile,
        /// though the property and its field remain on the type.
        /// </summary>
        [StringLength(20)]
        [Obsolete("depricated. Use UnitOfMeasure instead.", true)]
        public string Unit
        {
            get { return _unit; }
            set { _unit = value; }
        }


        public Nullable<int> UnitOfMeasure
        {
            get { return _unitOfMeasure; }
            set { _unitOfMeasure = value; }
        }


        /// <summary>
        /// Required with no length cap: a description of any length passes annotation validation as
        /// long as it is not null, empty or whitespace.
        /// </summary>
        [Required]
        public string ProductDescription
        {
            get { return _productDescription; }
            set { Set(ref _productDescription, value, "ProductDescription"); }
        }


        public Nullable<Guid> CategoryId
        {
            get { return _categoryId; }
            set { _categoryId = value; }
        }


        [StringLength(100)]
        public string Barcode
        {
            get { return _barcode; }
            set { _barcode = value; }
        }


        public int PriceTypeId
        {
            get { return _priceTypeId; }
            set { _priceTypeId = value; }
        }


        /// <summary>
        /// Cost and the four sell prices are independent decimals. Nothing here derives sell prices
        /// from cost, Discount or PricingTypePercentage.
        /// </summary>
        public decimal UnitCost
        {
            get { return _unitCost; }
            set { _unitCost = value; }
        }


        public decimal UnitSell
        {
            get { return _unitSell; }
            set { _unitSell = value; }
        }


        public decimal UnitSell2
        {
            get { return _unitSell2; }
            set { _unitSell2 = value; }
        }


        public decimal UnitSell3
        {
            get { return _unitSell3; }
            set { _unitSell3 = value; }
        }


        public decimal UnitSell4
        {
            get { return _unitSell4; }
            set { _unitSell4 = value; }
        }

        public decimal PricingTypePercentage
        {
            get { return _pricingTypePercentage; }
            set { _pricingTypePercentage = value; }
        } 

        /// <summary>
        /// Obsolete as an error, like the other stock members. ProductInventory declares properties
        /// with these same names as plain settable decimals.
        /// </summary>
        [Obsolete("depricated: moved to ProductInventoryTracking", true)]
        public decimal QoH
        {
            get { return _qoh; }
            set { _qoh = value; }
        }


        [Obsolete("depricated: moved to ProductInventoryTracking", true)]
        public decimal QtyAllocated
        {
            get { return _qtyAllocated; }
            set { _qtyAllocated = value; }
        }


        [Obsolete("depricated: moved to ProductInventoryTracking", true)]
        public decimal QtyAvailable
        {
            get { return _qtyAvailable; }
            set { _qtyAvailable = value; }
        }


        /// <summary>
        /// A default Bining Location for a warehouse. Any Warehouse will have multiple locations
        /// for a Warehouse
        /// </summary>
        public Nullable<Guid> BinLocation
        {
            get { return _binLocation; }
            set { _binLocation = value; }
        }


        public decimal Discount
        {
            get { return _discount; }
            set { _discount = value; }
        }


        [Obsolete("depricated: moved to ProductInventoryTracking", true)]
        public decimal MinimumOrder
        {
            get { return _minimunOrder; }
            set { _minimunOrder = value; }
        }


        [Obsolete("depricated: moved to ProductInventoryTracking",true)]
        public decimal MinimumReOrder
        {
            get { return _minimunReOrder; }
            set { _minimunReOrder = value; }
        }


        /// <summary>
        /// Primary Supplier
        /// </summary>
        public Nullable<Guid> DefaultSupplierId
        {
            get { return _defaultSupplierId; }
            set { _defaultSupplierId = value; }
        }
        
       
        /// <summary>
        /// ProductWebsite
        /// </summary>
        [StringLength(100)]
        public string ProductWebsite
        {
          get { return _productWebsite; }
          set { _productWebsite = value; }
        }


        public bool IsDiscontinued
        {
            get { return _isDiscontinued; }
            set { _isDiscontinued = value; }
        }
        #endregion


        /// <summary>
        /// ProductType is the only one of the four integer type codes whose setter goes through
        /// Set. TaxType, CostingType and InternalType assign directly.
        /// </summary>
        public int ProductType
        {
            get
            {
                return _productType;
            }
            set
            {
                Set(ref _productType, value, "ProductType");
            }
        }

        public int TaxType
        {
            get { return _taxType; }
            set { _taxType = value; }
        }

        public int CostingType
        {
            get { return _costingType; }
            set { _costingType = value; }
        }

        public int InternalType
        {
            get { return _internalType; }
            set { _internalType = value; }
        }
        

        #region IAuditable Members

        /// <summary>
        /// This is an explicit implementation, so it can be called only through an IAuditable
        /// reference. Each call resolves IProductAuditor from ServiceBlock and forwards this item
        /// together with the row state, changed members and session it received.
        /// </summary>
        void IAuditable.Audit(DataRowState state, List<IModifiedMemberInfo> modifiedMembers, IApplicationSession session)
        {
            ServiceBlock.Resolve<IProductAuditor>().Audit(this, state, modifiedMembers, session); 
        }

        #endregion
    }
}
