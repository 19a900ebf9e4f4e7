/*
 * Holds a company's name, address, phone and fax, email, registration numbers, tax settings and
 * logo. Every property except Logo writes through DomainObject.Set under its own name, so the
 * first value replaced for each one is kept for GetModifiedMembers. Audit does nothing itself and
 * forwards to the ICompanyAuditor that ServiceBlock resolves.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Qualetec.DorlaBex.Model;
using Qualetec.ComplextType;
using Qualetec.Auditor.Contract;
using Qualetec.ServiceFactory;

namespace Qualetec.DorlaBex.Domain.DomainObjects
{
    [Serializable]
    public class Company:DomainObject,ICompany , IAuditable
    {
        private String _companyName;
        private Address _address;
        private Qualetec.ComplextType.Phone _phoneNumber;
        private Qualetec.ComplextType.Phone _fax;
        private String _email;
        private String _gstRegNumber;
        private String _companyRegNumber;
        private decimal _taxRate;
        private String _taxType;

        /// <summary>
        /// Required fails validation for a null, empty or whitespace-only name; the setter does not
        /// check.
        /// </summary>
        [Required]
        public String CompanyName
        {
            get { return _companyName; }
            set{Set(ref _companyName, value, "CompanyName");}
        }

        public Address Address
        {
            get { return _address; }
            set { Set(ref _address, value, "Address"); }
        }

        public Qualetec.ComplextType.Phone PhoneNumber
        {
            get { return _phoneNumber; }
            set{Set(ref _phoneNumber,value,"PhoneNumber");}
        }

        public Qualetec.ComplextType.Phone Fax
        {
            get { return _fax; }
            set{Set(ref _fax,value,"Fax");}
        }

        [StringLength(100)]
        public String EmailAddress
        {
            get { return _email; }
            set{Set(ref _email,value,"EmailAddress");}
        }

        [StringLength(50)]
        public String GstRegNumber
        {
            get { return _gstRegNumber; }
            set{Set(ref _gstRegNumber,value,"GstRegNumber");}
        }

        [StringLength(100)]
        public String CompanyRegNumber
        {
            get { return _companyRegNumber; }
            set{Set(ref _companyRegNumber,value,"CompanyRegNumber");}
        }

        /// <summary>
        /// Decimal Equals compares by value, so changing 15.0m to 15.00m counts as no change and
        /// nothing is recorded, while 15m to 12.5m records 15.
        /// </summary>
        public decimal TaxRate
        {
            get { return _taxRate; }
            set{Set(ref _taxRate,value,"TaxRate");}
        }

        [StringLength(10)]
        public String TaxType
        {
            get { return _taxType; }
            set{Set(ref _taxType,value,"TaxType");}
        }

        /// <summary>
        /// Logo is an auto-property outside Set, so replacing it is never tracked.
        /// </summary>
        public byte[] Logo { get; set; }

        /// <summary>
        /// This is an explicit interface implementation, so it can be reached only through an
        /// IAuditable reference. It passes this object, the row state, the given member list and
        /// the session on unchanged.
        /// </summary>
        void IAuditable.Audit(System.Data.DataRowState state, List<IModifiedMemberInfo> modifiedMembers, Model.IApplicationSession session)
        {
            ServiceBlock.Resolve<ICompanyAuditor>().Audit(this, state, modifiedMembers, session);
        }
    }
}
