/*
 * Carries customer data over a serialized contract in two shapes. Customer is the full editable
 * record behind ICustomer, with structured Phone and Address values, credit settings and
 * contact-permission flags. CustomerSummary is a flat row whose phones and primary contact are
 * plain strings and which adds a Balance. Both derive from DataTransferObject and mostly share one
 * setter pattern: compare the new value with the backing field, and only when it differs store it
 * and call NotifyPropertyChanged with the property's name. The validation attributes only state
 * limits for whatever validator reads them; no setter here checks them.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Qualetec.ComplextType;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Service.Common.DTO
{
    /// <summary>
    /// The full customer record. CreateNew fills the inherited Id and starts the customer as
    /// active; a bare constructor leaves Id at its default and IsActive false.
    /// </summary>
    [DataContract]
    public class Customer : DataTransferObject, ICustomer
    {
        
        private string _customerCode;
        private string _customerName;
        /// <summary>
        /// The Phone and Address fields hold instances of the ComplextType types. Their setters
        /// compare with !=, so whether a separate but equal instance counts as a change depends on
        /// how those types define equality.
        /// </summary>
        private Phone _phoneWork;
        private Phone _mobile;
        private Phone _phoneHome;
        private Phone _fax;
        private string _email;
        private Address _physicalAddress;
        private bool _creditHold;
        private Address _postalAddress;
        private Guid? _primaryContactId;
        private string _webSite;
        private decimal _creditLimit;
        private Guid? _paymentTermId;
        private int? _paymentMethodId;
        private int _preferredContactType;
        private bool _allowEmail;
        private bool _allowPhone;
        private bool _allowMail;
        private bool _allowBulkEmail;
        private bool _allowFax;
        private bool _allowText;
        private bool _isActive;
        private bool _ticked;
        private string _accountingReference;
        private bool _isCompany;
        private int? _defaultPricingLevel;
        

        
        /// <summary>
        /// StringLength(50) caps the code for validators only. A null code passes, because
        /// StringLength does not reject null.
        /// </summary>
        [DataMember]
        [StringLength(50)]
        public string CustomerCode
        {
            get { return _customerCode; }
            set
            {
                // String != compares contents, so assigning an equal string built elsewhere stores
                // nothing and calls NotifyPropertyChanged nowhere.
                if (_customerCode != value)
                {
                    _customerCode = value;
                    NotifyPropertyChanged("CustomerCode");
                }
            }
        }
      
        /// <summary>
        /// When validation runs, Required rejects a null, empty or whitespace-only name, and
        /// StringLength(255) caps the length of the rest.
        /// </summary>
        [DataMember][Required][StringLength(255)]
        public string CustomerName
        {
            get { return _customerName; }
            set
            {
                if (_customerName != value)
                {
                    _customerName = value;
                    NotifyPropertyChanged("CustomerName");
                }
            }
        }

        /// <summary>
        /// Assigns straight to the field with no change check, so setting IsCompany never reaches
        /// NotifyPropertyChanged, unlike most properties in this class.
        /// </summary>
        [DataMember]
        public bool IsCompany
        {
            get { return _isCompany; }
            set { _isCompany = value; }
        }

        [DataMember]
        public Phone PhoneWork
        {
            get { return _phoneWork; }
            set
            {
                if (_phoneWork != value)
                {
                    _phoneWork = value;
                    NotifyPropertyChanged("PhoneWork");
                }
            }
        }
        
        [DataMember]
        public Phone Mobile
        {
            get { return _mobile; }
            set
            {
                if (_mobile != value)
                {
                    _mobile = value;
                    NotifyPropertyChanged("Mobile");
                }
            }
        }

        [DataMember]
        public Phone PhoneHome
        {
            get { return _phoneHome; }
            set
            {
                if (_phoneHome != value)
                {
                    _phoneHome = value;
                    NotifyPropertyChanged("PhoneHome");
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
       
        /// <summary>
        /// The pattern takes word characters and hyphens in dot-separated local parts. The domain
        /// is either lowercase labels ending in a 2–6 letter suffix or four dot-separated groups of
        /// 1–3 digits, followed by an optional colon and exactly four digits. Matching is
        /// case-sensitive, so a domain containing any capital letter fails. Null or empty passes,
        /// because RegularExpression does not test those.
        /// </summary>
        [DataMember][RegularExpression(@"^[\w-]+(\.[\w-]+)*@([a-z0-9-]+(\.[a-z0-9-]+)*?\.[a-z]{2,6}|(\d{1,3}\.){3}\d{1,3})(:\d{4})?$")]
        [StringLength(100)]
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
        public Address PhysicalAddress
        {
            get { return _physicalAddress; }
            set
            {
                if (_physicalAddress != value)
                {
                    _physicalAddress = value;
                    NotifyPropertyChanged("PhysicalAddress");
                }
            }
        }

        [DataMember]
        public Address PostalAddress
        {
            get { return _postalAddress; }
            set
            {
                if (_postalAddress != value)
                {
                    _postalAddress = value;
                    NotifyPropertyChanged("PostalAddress");
                }
            }
        }

        [DataMember]
        public bool CreditHold
        {
            get { return _creditHold; }
            set
            {
                if (_creditHold != value)
                {
                    _creditHold = value;
                    NotifyPropertyChanged("CreditHold");
                }
            }
        }

       

        [DataMember]
        public Guid? PrimaryContactId
        {
            get { return _primaryContactId; }
            set
            {
                // Guid? comparison is lifted: null to null is not a change, while null to a value,
                // or the reverse, is one and notifies.
                if (_primaryContactId != value)
                {
                    _primaryContactId = value;
                    NotifyPropertyChanged("PrimaryContactId");
                }
            }
        }

        /// <summary>
        /// The property is named Website but its field is _webSite. The string passed to
        /// NotifyPropertyChanged follows the property name, not the field name.
        /// </summary>
        [DataMember][StringLength(100)]
        public string Website
        {
            get { return _webSite; }
            set
            {
                if (_webSite != value)
                {
                    _webSite = value;
                    NotifyPropertyChanged("Website");
                }
            }
        }

        [DataMember]
        public decimal CreditLimit
        {
            get { return _creditLimit; }
            set
            {
                // Decimal != compares numeric value, not scale. With 1.0 stored, assigning 1.00
                // counts as no change, so the field keeps 1.0 and no notification is made.
                if (_creditLimit != value)
                {
                    _creditLimit = value;
                    NotifyPropertyChanged("CreditLimit");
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
                if (_paymentMethodId != value)
                {
                    _paymentMethodId = value;
                    NotifyPropertyChanged("PaymentMethodId");
                }
            }
        }

        [DataMember]
        public int PreferredContactType
        {
            get { return _preferredContactType; }
            set
            {
                if (_preferredContactType != value)
                {
                    _preferredContactType = value;
                    NotifyPropertyChanged("PreferredContactType");
                }
            }
        }

        /// <summary>
        /// Each Allow flag is an independent bool. Nothing in this class ties them to
        /// PreferredContactType or to which phone or email fields are filled.
        /// </summary>
        [DataMember]
        public bool AllowEmail
        {
            get { return _allowEmail; }
            set
            {
                if (_allowEmail != value)
                {
                    _allowEmail = value;
                    NotifyPropertyChanged("AllowEmail");
                }
            }
        }

        [DataMember]
        public bool AllowPhone
        {
            get { return _allowPhone; }
            set
            {
                if (_allowPhone != value)
                {
                    _allowPhone = value;
                    NotifyPropertyChanged("AllowPhone");
                }
            }
        }

        [DataMember]
        public bool AllowMail
        {
            get { return _allowMail; }
            set
            {
                if (_allowMail != value)
                {
                    _allowMail = value;
                    NotifyPropertyChanged("AllowMail");
                }
            }
        }

        [DataMember] 
        public bool AllowBulkEMail 
        { 
            get { return _allowBulkEmail; } 
            set 
            {
                if (_allowBulkEmail != value)
                {
                    _allowBulkEmail = value;
                    // The name passed here is AllowBulkEMail with a capital M, which matches the
                    // property, although the field is spelled _allowBulkEmail.
                    NotifyPropertyChanged("AllowBulkEMail"); 
                }
            }
        }

        [DataMember]
        public bool AllowFax
        {
            get { return _allowFax; }
            set
            {
                if (_allowFax != value)
                {
                    _allowFax = value;
                    NotifyPropertyChanged("AllowFax");
                }
            }
        }

        [DataMember]
        public bool AllowText
        {
            get { return _allowText; }
            set
            {
                if (_allowText != value)
                {
                    _allowText = value;
                    NotifyPropertyChanged("AllowText");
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

        /// <summary>
        /// Has no change check, no NotifyPropertyChanged call and no StringLength limit, unlike the
        /// other string members.
        /// </summary>
        [DataMember]
        public string AccountingReference
        {
            get { return _accountingReference; }
            set {_accountingReference=value;}
        }

        /// <summary>
        /// Also assigns directly without notifying. Being nullable, it keeps "no level" (null)
        /// distinct from level 0.
        /// </summary>
        [DataMember]
        public int? DefaultPricingLevel
        {
           get { return _defaultPricingLevel; }
            set { _defaultPricingLevel = value; }
           
        }

        /// <summary>
        /// Not a [DataMember], so the DataContract serializer drops it. A deserialized copy has it
        /// false, and it stays meaningful only in the process that set it.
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





        /// <summary>
        /// Gives the customer a fresh Guid as its inherited Id and sets IsActive through its
        /// setter. Because the field starts false, that setter calls NotifyPropertyChanged once.
        /// Every other field keeps its default, so CustomerName stays null and fails Required until
        /// it is set. The object is returned as ICustomer, so callers see only the interface
        /// members.
        /// </summary>
        public static ICustomer CreateNew()
        {
            return new Customer {Id = Guid.NewGuid(), IsActive=true};
        }

    }
    /// <summary>
    /// A lighter customer row. It has no validation attributes and holds PhoneWork, Mobile,
    /// PhoneHome and Fax as preformatted strings rather than Phone values. PrimaryContact is a
    /// string instead of the id Customer carries. It adds a Balance that Customer does not have.
    /// </summary>
    [DataContract]
    
    public class CustomerSummary : DataTransferObject
    {
        
        private string _customerCode;
        private string _customerName;
        private string _phoneWork;
        private string _mobile;
        private string _phoneHome;
        private string _fax;
        private string _email;
        private decimal _balance;
        private bool _isActive;
        private string _primaryContact;
        private bool _ticked;

        /// <summary>
        /// No StringLength or Required here, so a summary row passes validation with any code, even
        /// one longer than Customer allows.
        /// </summary>
        [DataMember]
        public string CustomerCode
        {
            get { return _customerCode; }
            set
            {
                if (_customerCode != value)
                {
                    _customerCode = value;
                    NotifyPropertyChanged("CustomerCode");
                }
            }
        }

        [DataMember]
        public string CustomerName
        {
            get { return _customerName; }
            set
            {
                if (_customerName != value)
                {
                    _customerName = value;
                    NotifyPropertyChanged("CustomerName");
                }
            }
        }

        /// <summary>
        /// Holds text, where Customer.PrimaryContactId holds a Guid?, so the two cannot be compared
        /// directly.
        /// </summary>
        [DataMember]
        public string PrimaryContact
        {
            get { return _primaryContact; }
            set
            {
                if (_primaryContact != value)
                {
                    _primaryContact = value;
                    NotifyPropertyChanged("PrimaryContact");
                }
            }
        }

        [DataMember]
        public string PhoneWork
        {
            get { return _phoneWork; }
            set
            {
                if (_phoneWork != value)
                {
                    _phoneWork = value;
                    NotifyPropertyChanged("PhoneWork");
                }
            }
        }

        [DataMember]
        public string Mobile
        {
            get { return _mobile; }
            set
            {
                if (_mobile != value)
                {
                    _mobile = value;
                    NotifyPropertyChanged("Mobile");
                }
            }
        }

        [DataMember]
        public string PhoneHome
        {
            get { return _phoneHome; }
            set
            {
                if (_phoneHome != value)
                {
                    _phoneHome = value;
                    NotifyPropertyChanged("PhoneHome");
                }
            }
        }

        [DataMember]
        public string Fax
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

        /// <summary>
        /// Compares by value like CreditLimit: with 10.5 stored, assigning 10.50 is no change and
        /// keeps the stored scale.
        /// </summary>
        [DataMember]
        public decimal Balance
        {
            get { return _balance; }
            set
            {
                if (_balance != value)
                {
                    _balance = value;
                    NotifyPropertyChanged("Balance");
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

        /// <summary>
        /// Like Customer.Ticked, this has no [DataMember], so it is lost on serialization and comes
        /// back false.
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
    }
}
