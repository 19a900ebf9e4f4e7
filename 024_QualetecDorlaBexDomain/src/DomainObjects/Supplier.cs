/*
 * Represents a supplier: code, company name, address, three phones, email, website, contact,
 * payment term and method, account details, active flag and start date. Setters for the code,
 * name, address, phones, email, payment term, payment method and active flag go through the
 * inherited Set helper with their property name. The rest assign their fields directly. Auditing
 * is reached only through the explicit IAuditable member, which hands the supplier to an auditor
 * resolved from ServiceBlock.
 */
using System;
using System.Collections.Generic;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Model;
using Qualetec.ComplextType;
using Qualetec.Auditor.Contract;
using Qualetec.ServiceFactory;
using System.Data;
using System.ComponentModel.DataAnnotations;

namespace Qualetec.DorlaBex.Domain.DomainObjects
{
    [Serializable]
    public class Supplier : DomainObject, ISupplier, IAuditable
    {
        private  string _companyName;
        /// <summary>
        /// Several backing fields are named differently from their properties (_physicalAddress for
        /// Address, _phone1 for WorkPhone, _phone2 for Mobile), and each Set call passes the
        /// property name, not the field name.
        /// </summary>
        private Address _physicalAddress;
        private Phone _phone1;
        private Phone _phone2;
        private Phone _fax;
        private string _email;
        private string _webSite;
        private string _supplierCode;
        private Nullable<Guid> _primaryContactId;
        private Nullable<Guid> _paymentTermId;
        private Nullable<int> _paymentMethodId;
        private string _accountNumber;
        private bool _isActive;
        private Nullable<DateTime> _supplierSince;
        private Nullable<int> _supplierSpecialist;

        private string _accountReference;

        
        /// <summary>
        /// Human readable identifier for a supplier 
        /// </summary>
        [Required]
        [StringLength(50)]
        public string SupplierCode 
        {
            get { return _supplierCode; }
            set { Set(ref _supplierCode, value, "SupplierCode"); }
        }

        [Required]
        [StringLength(255)]
        public string CompanyName 
        {
            get { return _companyName; }
            set { Set(ref _companyName, value, "CompanyName"); }
        }


        /// <summary>
        /// Address and Phone come from the Qualetec.ComplextType namespace. The string "Address"
        /// handed to Set matches the property, not its backing field.
        /// </summary>
        public Address Address 
        {
            get { return _physicalAddress; }
            set { Set(ref _physicalAddress, value, "Address"); }
        }

        public Phone WorkPhone
        {
            get { return _phone1; }
            set { Set(ref _phone1, value, "WorkPhone"); }
        }


        public Phone Mobile
        {
            get { return _phone2; }
            set { Set(ref _phone2, value, "Mobile"); }
        }


        public Phone Fax
        {
            get { return _fax; }
            set { Set(ref _fax, value, "Fax"); }
        }

        [StringLength(100)]
        public string Email
        {
            get { return _email; }
            set { Set(ref _email, value, "Email"); }
        }


        [StringLength(100)]
        public string WebSite
        {
            get { return _webSite; }
            set { _webSite = value; }
        }



        /// <summary>
        /// PrimaryContactId bypasses Set, unlike PaymentTermId and PaymentMethodId below, so
        /// contact changes do not pass through that helper.
        /// </summary>
        public Nullable<Guid> PrimaryContactId 
        {
            get { return _primaryContactId; }
            set { _primaryContactId = value; }
        }


        public Nullable<Guid> PaymentTermId
        {
            get { return _paymentTermId; }
            set { Set(ref _paymentTermId, value, "PaymentTermId"); }
        }

        public Nullable<Int32> PaymentMethodId
        {
            get { return _paymentMethodId; }
            set { Set(ref _paymentMethodId, value, "PaymentMethodId"); }
        }


        [StringLength(100)]
        public string AccountNumber 
        {
            get { return _accountNumber; }
            set { _accountNumber = value; }
        }


        /// <summary>
        /// IsActive also goes through Set, so activating or deactivating a supplier uses the same
        /// helper as the code and name.
        /// </summary>
        public bool IsActive 
        {
            get { return _isActive; }
            set { Set(ref _isActive,value, "IsActive"); }
        }


        public Nullable<DateTime> SupplierSince 
        {
            get { return _supplierSince; }
            set { _supplierSince = value; }
        }


        public Nullable<int> SupplierSpecialist 
        {
            get { return _supplierSpecialist; }
            set { _supplierSpecialist = value; }
        }

        /// <summary>
        /// Backed by _accountReference, with no length cap and no Set call.
        /// </summary>
        public string AccountingReference
        {
            get { return _accountReference; }
            set { _accountReference = value; }
        }
        

        #region IAuditable Members
        /// <summary>
        /// Each call resolves ISupplierAuditor from ServiceBlock and passes this supplier with the
        /// given row state, modified-member list and session.
        /// </summary>
        void IAuditable.Audit(DataRowState state, List<IModifiedMemberInfo> modifiedMembers, IApplicationSession session)
        {
            ServiceBlock.Resolve<ISupplierAuditor>().Audit(this, state, modifiedMembers, session);
        }
        #endregion
    }
}
