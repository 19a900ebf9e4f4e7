/*
 * Holds one invoice row carrying a PaymentId, the invoice amounts and an AmountApplied. Plain
 * auto-properties carry most serialized values, while Ticked and AmountApplied notify when they
 * change.
 */
using System;
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.DTO
{
    [DataContract]
    public class InvoiceDueSummary : DataTransferObject
    {
        bool _ticked;
        decimal _amountApplied;

        /// <summary>
        /// Ticked has no DataMember inside a DataContract class, so it is never serialized and
        /// exists only on the local instance.
        /// </summary>
        public bool Ticked
        {
            get { return _ticked; }
            set
            {
                if (_ticked != value)
                {
                    _ticked = value;
                    NotifyPropertyChanged("Ticked");
                }
            }
        }

        [DataMember]
        public Guid PaymentId { get; set; }
        [DataMember]
        public Guid CustomerId { get; set; }
        [DataMember]
        public Guid InvoiceTo { get; set; }
        [DataMember]
        public DateTime DueDate { get; set; }
        [DataMember]
        public string InvoiceNumber { get; set; }
        [DataMember]
        public decimal InvoiceAmount { get; set; }
        [DataMember]
        public decimal AmountDue { get; set; }
        [DataMember]
        public decimal PaidAmount { get; set; }

        [DataMember]
        public int InvoiceType { get; set; }
        /// <summary>
        /// AmountApplied is stored as given. Nothing here compares it with AmountDue or
        /// InvoiceAmount, so a negative value or an over-allocation is kept unchanged.
        /// </summary>
        [DataMember]
        public decimal AmountApplied
        {
            get { return _amountApplied; }
            set
            {
                if (_amountApplied != value)
                {
                    _amountApplied = value;
                    NotifyPropertyChanged("AmountApplied");
                }
            }
        }
        /// <summary>
        /// InvoiceStatus is a bare int, so any integer received is stored unchecked.
        /// </summary>
        [DataMember]
        public int InvoiceStatus { get; set; }
    }
}
