/*
 * Holds a bank account number and name; BankAccountNumber and BankAccountName map to the fields
 * _accountNumber and _accountName, with no tracking or validation.
 */
using System;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Domain.DomainObjects
{
    [Serializable]
    public class Bank : DomainObject, IBank
    {
        private string _accountNumber;
        private string _accountName;

        public String BankAccountNumber
        {
            get { return _accountNumber; }
            set { _accountNumber = value; }
        }

        public String BankAccountName
        {
            get { return _accountName; }
            set { _accountName = value; }
        }
    }
}
