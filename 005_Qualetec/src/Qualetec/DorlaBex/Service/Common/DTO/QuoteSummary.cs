/*
 * Holds one quote's listing row as a serializable data contract. It puts display values such as
 * the customer name and the vehicle plate number next to the quote's dates and totals. Properties
 * with backing fields call NotifyPropertyChanged only when the assigned value differs from the
 * stored one. StatusId, CustomerId, QuoteTo and QuoteToName are auto-properties that never notify,
 * so changes to them are not announced.
 */
using System;
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.DTO
{
    [DataContract]
    public class QuoteSummary : DataTransferObject
    {
        private string _quoteNumber;
        private DateTime _quoteDate;
        private string _customerName;
        private string _vehiclePlateNumber;
        private DateTime _deliveryDate;
        private DateTime _expiryDate;
        private decimal _subTotal;
        private decimal _taxTotal;

        [DataMember]
        public string QuoteNumber
        {
            get { return _quoteNumber; }
            set
            {
                if (_quoteNumber != value)
                {
                    _quoteNumber = value;
                    NotifyPropertyChanged("QuoteNumber");
                }
            }
        }

        [DataMember]
        public DateTime QuoteDate
        {
            get { return _quoteDate; }
            set
            {
                if (_quoteDate != value)
                {
                    _quoteDate = value;
                    NotifyPropertyChanged("QuoteDate");
                }
            }
        }

        /// <summary>
        /// An auto-property: it serializes like the others, but assigning it raises no change
        /// notification.
        /// </summary>
        [DataMember]
        public int StatusId { get; set; }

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

        [DataMember]
        public Guid CustomerId { get; set; }

        /// <summary>
        /// QuoteTo and QuoteToName are set independently; nothing here keeps the name in step with
        /// the Guid.
        /// </summary>
        [DataMember]
        public Guid QuoteTo { get; set; }

        [DataMember]
        public string QuoteToName { get; set; }

        /// <summary>
        /// The plate number is stored as given, with no trimming or case change before the
        /// comparison, so "ab 12" and "AB 12" count as different and the change notifies.
        /// </summary>
        [DataMember]
        public string VehiclePlateNumber
        {
            get { return _vehiclePlateNumber; }
            set
            {
                if (_vehiclePlateNumber != value)
                {
                    _vehiclePlateNumber = value;
                    NotifyPropertyChanged("VehiclePlateNumber");
                }
            }
        }

        [DataMember]
        public DateTime DeliveryDate
        {
            get { return _deliveryDate; }
            set
            {
                if (_deliveryDate != value)
                {
                    _deliveryDate = value;
                    NotifyPropertyChanged("DeliveryDate");
                }
            }
        }

        [DataMember]
        public DateTime ExpiryDate
        {
            get { return _expiryDate; }
            set
            {
                if (_expiryDate != value)
                {
                    _expiryDate = value;
                    NotifyPropertyChanged("ExpiryDate");
                }
            }
        }

        /// <summary>
        /// No member derives Subtotal or TaxTotal from anything else; both hold whatever the
        /// producer assigned. A change in decimal scale alone, such as 12.5 to 12.50, does not
        /// notify.
        /// </summary>
        [DataMember]
        public decimal Subtotal
        {
            get { return _subTotal; }
            set
            {
                if (_subTotal != value)
                {
                    _subTotal = value;
                    NotifyPropertyChanged("Subtotal");
                }
            }
        }

        [DataMember]
        public decimal TaxTotal
        {
            get { return _taxTotal; }
            set
            {
                if (_taxTotal != value)
                {
                    _taxTotal = value;
                    NotifyPropertyChanged("TaxTotal");
                }
            }
        }
    }
}
