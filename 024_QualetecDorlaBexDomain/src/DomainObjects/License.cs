/*
 * Serializable license record with an integer type, a unit count, an expiry date, a key and an
 * older-platform flag, plus a company name that is kept out of serialized state.
 */
using System;
using Qualetec.DorlaBex.Model;
using System.ComponentModel.DataAnnotations;
using Bamboo.Prevalence.Attributes;

namespace Qualetec.DorlaBex.Domain.DomainObjects
{
    [Serializable]
    public class License : DomainObject, ILicense
    {
        private int _licenseType;
        private int _numberOfUnit;
        private DateTime _expiryDate;
        private string _licenseKey;
        /// <summary>
        /// Not serialized, so a deserialized license has a null company name until it is set again.
        /// </summary>
        [NonSerialized]
        private string _companyName;
        private bool _supportOlderPlatform;
        
        /// <summary>
        /// Marked PassThrough for the prevalence library, alongside its non-serialized field.
        /// </summary>
        [PassThrough]
        public string CompanyName
        {
            get { return _companyName; }
            set { _companyName = value; }
        }

        public int LicenseType
        {
            get
            {
                return _licenseType;
            }
            set
            {
                _licenseType = value;
            }
        }

        public int NumberOfUnit
        {
            get
            {
                return _numberOfUnit;
            }
            set
            {
                _numberOfUnit = value;
            }
        }

        public DateTime ExpiryDate
        {
            get
            {
                return _expiryDate;
            }
            set
            {
                _expiryDate = value;
            }
        }

        /// <summary>
        /// Required only under DataAnnotations validation; the setter accepts null.
        /// </summary>
        [Required]
        public string LicenseKey
        {
            get
            {
                return _licenseKey;
            }
            set
            {
                _licenseKey = value;
            }
        }

        /// <summary>
        /// Backed by _supportOlderPlatform; no other member here reads it.
        /// </summary>
        public bool SuppotOlderPlatform
        {
            get { return _supportOlderPlatform; }
            set { _supportOlderPlatform = value; }
        }
    }
}
