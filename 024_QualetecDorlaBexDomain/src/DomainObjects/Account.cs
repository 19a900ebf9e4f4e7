/*
 * Holds one ledger account's data as plain get/set properties over private fields, and inherits Id
 * and the created/updated stamps from DomainObject. None of these setters go through
 * DomainObject.Set, so changes made to an account are never entered in the list that
 * GetModifiedMembers reports.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Domain.DomainObjects
{
    [Serializable]
    public class Account : DomainObject, IAccount
    {
        private int _accountType;
        private String _accountNumberPrefix;
        private String _accountNumber;
        private String _accountName;
        private decimal _openingBalance;
        private String _description;
        private Int32 _gstCode;
        private Boolean _isActive;

        public int AccountType
        {
            get { return _accountType; }
            set{ _accountType = value;}
        }

        public String AccountNumberPrefix
        {
            get { return _accountNumberPrefix; }
            set { _accountNumberPrefix = value; }
        }
                
        public String AccountNumber
        {
            get { return _accountNumber; }
            set{_accountNumber=value;}
        }
                
        /// <summary>
        /// StringLength(150) is checked only when DataAnnotations validation runs on the object;
        /// the setter itself accepts any length, and a null name passes the check.
        /// </summary>
        [StringLength(150)]
        public String AccountName
        {
            get { return _accountName; }
            set{_accountName=value;}
        }
                
        public decimal OpeningBalance
        {
            get { return _openingBalance; }
            set{_openingBalance=value;}
        }
                
        /// <summary>
        /// The same rule applies here with a 255-character limit, again enforced by validation
        /// only.
        /// </summary>
        [StringLength(255)]
        public String Description
        {
            get { return _description; }
            set{_description=value;}
        }
        public Int32 GstCode
        {
            get { return _gstCode; }
            set { _gstCode = value; }
        }

        public Boolean IsActive
        {
            get { return _isActive; }
            set{_isActive=value;}
        }
                
   
    }
}
