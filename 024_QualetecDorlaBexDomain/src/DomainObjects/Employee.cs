/*
 * Holds an employee's code, company id, names, dates, gender, addresses, email, active flag and
 * phones, and forwards auditing to the IEmployeeAuditor that ServiceBlock resolves. The names,
 * last review date, addresses, email, active flag and phones record their first replaced value
 * through DomainObject.Set. The code, company id, hire and birth dates and gender assign directly
 * and are never reported as modified.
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
    public class Employee : DomainObject, IEmployee, IAuditable
    {
        private DateTime? _dateHired;
        private Address _physicalAddress;
        private String _email;
        private Boolean _isActive;
        private Phone _phoneHome;
        private Phone _mobile;
        private String _firstName;
        private String _lastName;
        private Guid _companyId;
        private DateTime? _birthDate;
        private DateTime? _lastReviewDate;
        private Int32 _gender;
        private Address _postalAddress;
        private string _employeeCode;

        /// <summary>
        /// The code is required and capped at 50 characters by validation only; the setter accepts
        /// anything.
        /// </summary>
        [Required,StringLength(50)]
        public String EmployeeCode
        {
            get { return _employeeCode; }
            set { _employeeCode = value; }
        }

        public Guid CompanyId
        {
            get { return _companyId; }
            set{_companyId=value;}
        }

        [StringLength(130)]
        public String FirstName
        {
            get { return _firstName; }
            set{Set(ref _firstName,value, "FirstName");}
        }

        [Required,StringLength(130)]
        public String LastName
        {
            get { return _lastName; }
            set{Set(ref _lastName,value, "LastName");}
        }

        /// <summary>
        /// The hire date is nullable, so an unset date stays null instead of DateTime.MinValue.
        /// Unlike LastReviewDate, it is not tracked.
        /// </summary>
        public DateTime? DateHired
        {
            get { return _dateHired; }
            set{_dateHired=value;}
        }

        public DateTime? BirthDate
        {
            get { return _birthDate; }
            set{_birthDate=value;}
        }

        /// <summary>
        /// DateTime equality compares ticks and ignores Kind, so a value with the same ticks but a
        /// different Kind counts as unchanged and is not recorded.
        /// </summary>
        public DateTime? LastReviewDate
        {
            get { return _lastReviewDate; }
            set{Set(ref _lastReviewDate, value, "LastReviewDate");}
        }

        /// <summary>
        /// Gender is kept as a plain int with no validation; this class gives its values no
        /// meaning.
        /// </summary>
        public Int32 Gender
        {
            get { return _gender; }
            set{_gender=value;}
        }

        public Address PhysicalAddress
        {
            get { return _physicalAddress; }
            set{Set(ref _physicalAddress,value, "PhysicalAddress");}
        }

        public Address PostalAddress
        {
            get { return _postalAddress; }
            set{Set(ref _postalAddress,value, "PostalAddress");}
        }


        /// <summary>
        /// Unlike Contact and Customer, Email here has only a length limit and no address pattern.
        /// </summary>
        [StringLength(100)]
        public String Email
        {
            get { return _email; }
            set{Set(ref _email,value, "Email");}
        }

        public Boolean IsActive
        {
            get { return _isActive; }
            set{Set(ref _isActive,value, "IsActive");}
        }

        public Phone PhoneHome
        {
            get { return _phoneHome; }
            set{Set(ref _phoneHome,value, "PhoneHome");}
        }

        public Phone Mobile
        {
            get { return _mobile; }
            set{Set(ref _mobile,value, "Mobile");}
        }

        /// <summary>
        /// This explicit IAuditable implementation passes this object and its arguments through
        /// unchanged.
        /// </summary>
        void IAuditable.Audit(System.Data.DataRowState state, List<IModifiedMemberInfo> modifiedMembers, IApplicationSession session)
        {
            ServiceBlock.Resolve<IEmployeeAuditor>().Audit(this, state, modifiedMembers, session);
        }
    }
}
