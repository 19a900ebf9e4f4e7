/*
 * Serializable insurance company record holding a name, a code, contact details as Phone and
 * Address complex types, and a discontinued flag. Each property reads and writes its field
 * directly with no change tracking or checks, so the annotations on the name matter only where a
 * DataAnnotations validator is run over the object.
 */
using System;
using Qualetec.ComplextType;
using Qualetec.DorlaBex.Model;
using System.ComponentModel.DataAnnotations;

namespace Qualetec.DorlaBex.Domain.DomainObjects
{
    [Serializable]
    public class InsuranceCompany : DomainObject, IInsuranceCompany
    {
        private string _companyName;
        private Phone _phoneWork;
        private Phone _mobile;
        private Phone _fax;
        private string _email;
        private string _webSite;
        private Address _address;
        private bool _discontinued;

        /// <summary>
        /// Auto-property with no annotations, so unlike the name it may be null, empty or any
        /// length.
        /// </summary>
        public string CompanyCode
        {
            get;
            set;
        }

        /// <summary>
        /// Required and capped at 255 characters; a validator would reject a null, empty or
        /// 256-character name, but the setter itself accepts all of them.
        /// </summary>
        [Required]
        [StringLength(255)]
        public string CompanyName
        {
            get { return _companyName; }
            set { _companyName = value; }
        }

        public Phone PhoneWork
        {
            get
            {
                return _phoneWork;
            }
            set
            {
                _phoneWork = value;
            }
        }

        public Phone Mobile
        {
            get
            {
                return _mobile;
            }
            set
            {
                _mobile = value;
            }
        }

        public Phone Fax
        {
            get
            {
                return _fax;
            }
            set
            {
                _fax = value;
            }
        }

        public string Email
        {
            get
            {
                return _email;
            }
            set
            {
                _email = value;
            }
        }

        public string Website
        {
            get
            {
                return _webSite;
            }
            set
            {
                _webSite = value;
            }
        }

        public Address Address
        {
            get
            {
                return _address;
            }
            set
            {
                _address = value;
            }
        }

        /// <summary>
        /// Flag only; setting it removes nothing and changes no other field here.
        /// </summary>
        public bool Discontinued
        {
            get
            {
                return _discontinued;
            }
            set
            {
                _discontinued = value;
            }
        }
    }
}
