/*
 * Holds a customer's identity, phones, email, addresses, credit and payment settings,
 * communication permissions and pricing level. Contact details, credit and payment fields write
 * through DomainObject.Set, which keeps the first value replaced for each property. The code,
 * company flag, contact preference, Allow flags, active flag, accounting reference and pricing
 * level assign directly and never show up as modified. Audit forwards this object with the given
 * state, member list and session to the ICustomerAuditor from ServiceBlock.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Qualetec.DorlaBex.Model;
using Qualetec.ComplextType;
using Qualetec.Validation;
using Qualetec.Auditor.Contract;
using Qualetec.ServiceFactory;

namespace Qualetec.DorlaBex.Domain.DomainObjects
{
    [Serializable]
    public class Customer : DomainObject, ICustomer , IAuditable
    {
        private string _customerCode;
        private string _customerName;
        private Phone _phoneWork;
        private Phone _mobile;
        private Phone _phoneHome;
        private Phone _fax;
        private string _email;
        private Address _physicalAddress;
        private Boolean _creditHold;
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
        private string _accountingReference;
        private bool _isCompany;
        private int? _defaultPricingLevel;

        /// <summary>
        /// CustomerCode is required and capped at 50 characters by validation only. Its setter
        /// bypasses Set, so a code change is not tracked even though a CustomerName change is.
        /// </summary>
        [Required,StringLength(50)]
        public String CustomerCode
        {
            get { return _customerCode; }
            set { _customerCode = value; }
        }
        
        [Required, StringLength(255)]
        public String CustomerName
        {
            get { return _customerName; }
            set{Set(ref _customerName, value, "CustomerName");}
        }

        public Boolean IsCompany
        {
            get { return _isCompany; }
            set { _isCompany = value; }
        }

        public Phone PhoneWork
        {
            get { return _phoneWork; }
            set{Set(ref _phoneWork, value, "PhoneWork");}
        }

        public Phone Mobile
        {
            get { return _mobile; }
            set{Set(ref _mobile, value, "Mobile");}
        }

        public Phone PhoneHome
        {
            get { return _phoneHome; }
            set{Set(ref _phoneHome, value, "PhoneHome");}
        }
                
        public Phone Fax
        {
            get { return _fax; }
            set{Set(ref _fax,value, "Fax");}
        }

        [StringLength(100)]
        [RegularExpression(@"^[A-Za-z0-9](([_\.\-]?[a-zA-Z0-9]+)*)@([A-Za-z0-9]+)(([\.\-]?[a-zA-Z0-9]+)*)\.([A-Za-z]{2,})$")]
        public String Email
        {
            get { return _email; }
            set{Set(ref _email,value, "Email");}
        }

        public Address PhysicalAddress
        {
            get { return _physicalAddress; }
            set{Set(ref _physicalAddress, value, "PhysicalAddress");}
        }

        public Address PostalAddress
        {
            get { return _postalAddress; }
            set{Set(ref _postalAddress,value, "PostalAddress");}
        }

        public Boolean CreditHold
        {
            get { return _creditHold; }
            set{Set(ref _creditHold,value, "CreditHold");}
        }
       
        /// <summary>
        /// Because the field is nullable, setting a Guid on a customer that had none records null
        /// as the original value: TheSame sees one null and one non-null value and returns false.
        /// </summary>
        public Guid? PrimaryContactId
        {
            get { return _primaryContactId; }
            set{Set(ref _primaryContactId,value, "PrimaryContactId");}
        }

        [StringLength(100)]
        public String Website
        {
            get { return _webSite; }
            set{Set(ref _webSite,value, "Website");}
        }

        /// <summary>
        /// Decimal equality ignores trailing zeros, so changing 500.0m to 500.00m records nothing,
        /// while 500m to 750m records 500.
        /// </summary>
        public decimal CreditLimit
        {
            get { return _creditLimit; }
            set{Set(ref _creditLimit,value, "CreditLimit");}
        }

        public Guid? PaymentTermId
        {
            get { return _paymentTermId; }
            set{Set(ref _paymentTermId,value, "PaymentTermId");}
        }

        /// <summary>
        /// Assigning null over null counts as no change, because both sides box to null.
        /// </summary>
        public Int32? PaymentMethodId
        {
            get { return _paymentMethodId; }
            set{Set(ref _paymentMethodId,value, "PaymentMethodId");}
        }

        /// <summary>
        /// This is stored as a plain int and not tracked; this class gives its values no meaning.
        /// </summary>
        public Int32 PreferredContactType
        {
            get { return _preferredContactType; }
            set { _preferredContactType = value; }
        }

        /// <summary>
        /// Each Allow flag starts out false and changes without tracking.
        /// </summary>
        public Boolean AllowEmail
        {
            get { return _allowEmail; }
            set{_allowEmail=value;}
        }

        public Boolean AllowPhone
        {
            get { return _allowPhone; }
            set{_allowPhone=value;}
        }

        public Boolean AllowMail
        {
            get { return _allowMail; }
            set{_allowMail=value;}
        }

        public Boolean AllowBulkEMail
        {
            get { return _allowBulkEmail; }
            set{_allowBulkEmail=value;}
        }       

        public Boolean AllowFax
        {
            get { return _allowFax; }
            set{_allowFax=value;}
        }

        public Boolean AllowText
        {
            get { return _allowText; }
            set{_allowText=value;}
        }

        public Boolean IsActive
        {
            get { return _isActive; }
            set{_isActive=value;}
        }

        public string AccountingReference
        {
            get { return _accountingReference; }
            set { _accountingReference = value; }
        }

        /// <summary>
        /// This value is nullable and untracked, and null is kept as it is rather than turned into
        /// zero.
        /// </summary>
        public Int32? DefaultPricingLevel
        {
            get { return _defaultPricingLevel; }
            set { _defaultPricingLevel = value; }
        }

        /// <summary>
        /// Only an IAuditable reference can call this explicit implementation.
        /// </summary>
        void IAuditable.Audit(System.Data.DataRowState state, List<IModifiedMemberInfo> modifiedMembers, IApplicationSession session)
        {
            ServiceBlock.Resolve<ICustomerAuditor>().Audit(this, state, modifiedMembers, session);
        }
    }
}
