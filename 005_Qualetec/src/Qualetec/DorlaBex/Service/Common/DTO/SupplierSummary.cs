/*
 * Holds one supplier's listing row as a serializable data contract, with the address and phones
 * already flattened to plain strings and a decimal balance. Every property keeps a private field
 * and calls NotifyPropertyChanged with its own name only when the assigned value differs from the
 * stored one.
 */
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.DTO
{
    [DataContract]
    public class SupplierSummary : DataTransferObject
    {

        private string _supplierCode;
        private string _supplierName;
        private string _address;
        private string _phoneWork;
        private string _mobile;
        private decimal _balance;
        private bool _isActive;

        [DataMember]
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

        [DataMember]
        public string SupplierName
        {
            get { return _supplierName; }
            set
            {
                if (_supplierName != value)
                {
                    _supplierName = value;
                    NotifyPropertyChanged("SupplierName");
                }
            }
        }

        /// <summary>
        /// IsActive notifies here, and its default is false because nothing in this class sets it.
        /// </summary>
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
        /// Here Address is a single string, unlike the structured Address type on the full supplier
        /// record, so values can't be copied between the two without conversion.
        /// </summary>
        [DataMember]
        public string Address
        {
            get { return _address; }
            set
            {
                if (_address != value)
                {
                    _address = value;
                    NotifyPropertyChanged("Address");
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

        /// <summary>
        /// Balance is stored as given and is not computed here. Decimal equality ignores scale, so
        /// 0 and 0.00 compare equal, and assigning one over the other raises nothing.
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
    }
}
