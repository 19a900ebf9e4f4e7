/*
 * Holds one user-defined item as a data contract, and only its properties are serialised, each
 * backed by a private field. Every setter compares the incoming value with the field. Only when
 * they differ does it store the value and call NotifyPropertyChanged with the property's name, so
 * assigning the same value twice raises at most one notification. Nullable fields use lifted
 * comparison: null against null is no change, but null against a number is a change.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Service.Common.DTO
{
    [DataContract]
    public class UserDataItem : DataTransferObject, IUserDataItem
    {
        #region Fields

        /// <summary>
        /// Field names and property names differ in places. The serialised member name comes from
        /// the property, so renaming a field leaves the contract alone, while renaming a property
        /// changes it.
        /// </summary>
        private string _userDataItemCode;
        private string _description;
        private Nullable<Guid> _supplierId;
        private Nullable<Decimal> _quantityOnHand;
        private String _uoM;
        private Nullable<int> _costPricingType;
        private Nullable<Decimal> _costPricingPercentage;
        private Nullable<Decimal> _unitTrade;
        private Nullable<Decimal> _unitCost;
        private Boolean _isLabour;
        private Nullable<Guid> _categoryId;
        private Boolean _inventoried;
        private Boolean _allowDiscount;

        #endregion
        #region Properties

        [DataMember]
        public string UserDataItemCode
        {
            get { return _userDataItemCode; }
            set
            {
                if (_userDataItemCode != value)
                {
                    _userDataItemCode = value;
                    NotifyPropertyChanged("UserDataItemCode");
                }

            }
        }

        [DataMember]
        public String Description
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

        /// <summary>
        /// Guid? fields such as SupplierId and CategoryId treat null as distinct from Guid.Empty,
        /// so switching between the two is stored and notified.
        /// </summary>
        [DataMember]
        public Nullable<Guid> SupplierId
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

        /// <summary>
        /// The property is spelled QuantiyOnHand, and the notification string repeats that
        /// spelling. The serialised member name and the notification name both follow it, so
        /// changing it means changing both together.
        /// </summary>
        [DataMember]
        public Nullable<Decimal> QuantiyOnHand
        {
            get { return _quantityOnHand; }
            set
            {
                if (_quantityOnHand != value)
                {
                    _quantityOnHand = value;
                    NotifyPropertyChanged("QuantiyOnHand");
                }

            }
        }

        /// <summary>
        /// String != compares by content and is case-sensitive, so changing "ea" to "EA" counts as
        /// a change and notifies.
        /// </summary>
        [DataMember]
        public String UoM
        {
            get { return _uoM; }
            set
            {
                if (_uoM != value)
                {
                    _uoM = value;
                    NotifyPropertyChanged("UoM");
                }

            }
        }

        [DataMember]
        public Nullable<int> CostPricingType
        {
            get { return _costPricingType; }
            set
            {
                if (_costPricingType != value)
                {
                    _costPricingType = value;
                    NotifyPropertyChanged("CostPricingType");
                }

            }
        }

        [DataMember]
        public Nullable<Decimal> CostPricingPercentage
        {
            get { return _costPricingPercentage; }
            set
            {
                // Decimal equality ignores scale. If the field holds 10.0 and 10.00 is assigned,
                // the two compare equal, so the stored 10.0 is kept and no notification is raised.
                // UnitTrade and UnitCost behave the same way.
                if (_costPricingPercentage != value)
                {
                    _costPricingPercentage = value;
                    NotifyPropertyChanged("CostPricingPercentage");
                }

            }
        }

        [DataMember]
        public Nullable<Decimal> UnitTrade
        {
            get { return _unitTrade; }
            set
            {
                if (_unitTrade != value)
                {
                    _unitTrade = value;
                    NotifyPropertyChanged("UnitTrade");
                }

            }
        }

        [DataMember]
        public Nullable<Decimal> UnitCost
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

        /// <summary>
        /// Boolean fields start false, so a new item reports IsLabour, Inventoried and
        /// AllowDiscount as false. Setting false on a new item raises no notification.
        /// </summary>
        [DataMember]
        public Boolean IsLabour
        {
            get { return _isLabour; }
            set
            {
                if (_isLabour != value)
                {
                    _isLabour = value;
                    NotifyPropertyChanged("IsLabour");
                }

            }
        }

        [DataMember]
        public Nullable<Guid> CategoryId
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
        public Boolean Inventoried
        {
            get { return _inventoried; }
            set
            {
                if (_inventoried != value)
                {
                    _inventoried = value;
                    NotifyPropertyChanged("Inventoried");
                }

            }
        }

        [DataMember]
        public Boolean AllowDiscount
        {
            get { return _allowDiscount; }
            set
            {
                if (_allowDiscount != value)
                {
                    _allowDiscount = value;
                    NotifyPropertyChanged("AllowDiscount");
                }

            }
        }

        #endregion
    }
}
