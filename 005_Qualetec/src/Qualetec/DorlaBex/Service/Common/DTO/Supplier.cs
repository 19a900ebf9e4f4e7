/*
 * Holds a supplier's full record as a serializable data contract implementing ISupplier and
 * IDomainObject. The record covers the supplier code, company name, address, three phone fields,
 * contact and payment references, and account details. Most setters assign to a private field and
 * call NotifyPropertyChanged only when the value changes, passing the public property name even
 * where the field is named differently. AccountingReference assigns without notifying. Ticked
 * notifies but has no DataMember, so it is not part of the serialized contract.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using Qualetec.ComplextType;
using Qualetec.DorlaBex.Model;


namespace Qualetec.DorlaBex.Service.Common.DTO
{
    [DataContract]
    public class Supplier : DataTransferObject, ISupplier, IDomainObject
    {

        #region MemberVariable

        /// <summary>
        /// These fields are private and lack DataMember, so serialization goes through the
        /// properties. Three field names (_physicalAddress, _phone1, _phone2) differ from their
        /// property names Address, WorkPhone and Mobile.
        /// </summary>
        private string _companyName;
        private Address _physicalAddress;
        private Phone _phone1;
        private Phone _phone2;
        private Phone _fax;
        private string _email;
        private string _webSite;
        private string _supplierCode;
        private Guid? _primaryContactId;
        private Guid? _paymentTermId;
        private int? _paymentMethodId;
        private string _accountNumber;
        private bool _isActive;
        private DateTime? _supplierSince;
        private int? _supplierSpecialist;
        private bool _ticked;
        private string _accountingReference;
        #endregion

        #region Property
        [DataMember]
        [StringLength(50)]
        public string SupplierCode
        {
            get { return _supplierCode; }
            set
            {
                if (_supplierCode != value)
                {
                    _supplierCode = value;
                    NotifyPropertyChanged("SupplierCode");
                }
            }
        }

        /// <summary>
        /// Under default DataAnnotations settings, Required rejects null, empty and whitespace-only
        /// names, and StringLength caps the name at 255 characters. Neither check runs inside the
        /// setter.
        /// </summary>
        [DataMember]
        [StringLength(255)]
        [Required]
        public string CompanyName
        {
            get { return _companyName; }
            set
            {
                if (_companyName != value)
                {
                    _companyName = value;
                    NotifyPropertyChanged("CompanyName");
                }
            }
        }

        [DataMember]
        public Address Address
        {
            get { return _physicalAddress; }
            set
            {
                // The guard uses the Address type's != operator, so whether a separately built but
                // equal address counts as a change depends on that operator.
                if (_physicalAddress != value)
                {
                    _physicalAddress = value;
                    NotifyPropertyChanged("Address");
                }
            }
        }

        [DataMember]
        public Phone WorkPhone
        {
            get { return _phone1; }
            set
            {
                if (_phone1 != value)
                {
                    _phone1 = value;
                    NotifyPropertyChanged("WorkPhone");
                }
            }
        }

        [DataMember]
        public Phone Mobile
        {
            get { return _phone2; }
            set
            {
                if (_phone2 != value)
                {
                    _phone2 = value;
                    NotifyPropertyChanged("Mobile");
                }
            }
        }

        [DataMember]
        public Phone Fax
        {
            get { return _fax; }
            set
            {
                if (_fax != value)
                {
                    _fax = value;
                    NotifyPropertyChanged("Fax");
                }
            }
        }

        [DataMember]
        [StringLength(100)]
        [RegularExpression(@"^[\w-]+(\.[\w-]+)*@([a-z0-9-]+(\.[a-z0-9-]+)*?\.[a-z]{2,6}|(\d{1,3}\.){3}\d{1,3})(:\d{4})?$")]
        public string Email
        {
            get { return _email; }
            set
            {
                if (_email != value)
                {
                    _email = value;
                    NotifyPropertyChanged("Email");
                }
            }
        }

        [DataMember]
        [StringLength(100)]
        public string WebSite
        {
            get { return _webSite; }
            set
            {
                if (_webSite != value)
                {
                    _webSite = value;
                    NotifyPropertyChanged("WebSite");
                }
            }
        }

        [DataMember]
        public Guid? PrimaryContactId
        {
            get { return _primaryContactId; }
            set
            {
                if (_primaryContactId != value)
                {
                    _primaryContactId = value;
                    NotifyPropertyChanged("PrimaryContactId");
                }
            }
        }

       [DataMember]
        public Guid? PaymentTermId
        {
            get { return _paymentTermId; }
            set
            {
                if (_paymentTermId != value)
                {
                    _paymentTermId = value;
                    NotifyPropertyChanged("PaymentTermId");
                }
            }
        }

        [DataMember]
        public int? PaymentMethodId
        {
            get { return _paymentMethodId; }
            set
            {
                // The int? comparison is lifted: null against null is equal, so clearing an
                // already empty value is silent, while changing 3 to null notifies.
                if (_paymentMethodId != value)
                {
                    _paymentMethodId = value;
                    NotifyPropertyChanged("PaymentMethodId");
                }
            }
        }

        [DataMember]
        [StringLength(100)]
        public string AccountNumber
        {
            get { return _accountNumber; }
            set
            {
               if (_accountNumber != value)
               {
                    _accountNumber = value;
                    NotifyPropertyChanged("AccountNumber");
              }
            }
        }

        [DataMember]
        public bool IsActive
        {
            get { return _isActive; }
            set
            {
                if (_isActive != value)
                {
                    _isActive = value;
                    NotifyPropertyChanged("IsActive");
                }
            }
        }

        [DataMember]
        public DateTime? SupplierSince
        {
            get { return _supplierSince; }
            set
            {
                if (_supplierSince != value)
                {
                    _supplierSince = value;
                    NotifyPropertyChanged("SupplierSince");
                }
            }
        }

        [DataMember]
        public int? SupplierSpecialist
        {
            get { return _supplierSpecialist; }
            set
            {
                if (_supplierSpecialist != value)
                {
                    _supplierSpecialist = value;
                    NotifyPropertyChanged("SupplierSpecialist");
                }
            }
        }

        /// <summary>
        /// Assigns with no equality check and never notifies, though it is still serialized as a
        /// data member.
        /// </summary>
        [DataMember]
        public string AccountingReference
        {
            get { return _accountingReference; }
            set { _accountingReference = value; }
        }

        /// <summary>
        /// Has no DataMember, so a DataContractSerializer leaves it out and each side keeps its own
        /// value; it still notifies on change.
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
        #endregion

        #region Operation
        /// <summary>
        /// Each call produces a new random Id with IsActive true. The other fields stay at their
        /// defaults, and CompanyName is null, so it fails Required until it is set.
        /// </summary>
        public static Supplier CreateNew()
        {
            var supplier = new Supplier();
            supplier.Id = Guid.NewGuid();
            // Set through the property, so this raises an IsActive notification (false to true).
            supplier.IsActive = true;
            return supplier;
        }
        #endregion


    }
}
