/*
 * Holds the fields of one purchase order summary as a serializable data contract. Most properties
 * keep a private backing field and call NotifyPropertyChanged with their own name. Each of those
 * setters compares the new value with the stored one and only assigns and notifies when they
 * differ, so assigning the same value again does nothing. SupplierId, WorkOrderId and StatusId are
 * plain auto-properties that never notify.
 */
using System;
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.DTO
{
    /// <summary>
    /// Only members marked DataMember are written by a DataContractSerializer. The private fields
    /// are reached through the property accessors, so deserialization assigns through these
    /// setters.
    /// </summary>
    [DataContract]
    public class PurchaseOrderSummary : DataTransferObject
    {
        private string _orderNumber;
        private DateTime _orderDate;
        private string _supplier;
        private DateTime _promisedDate;
        private decimal _subTotal;
        private string _status;
        private bool _isVoid;

        [DataMember]
        public string OrderNumber
        {
            get { return _orderNumber; }
            set
            {
                if (_orderNumber != value)
                {
                    _orderNumber = value;
                    NotifyPropertyChanged("OrderNumber");
                }
            }
        }

        [DataMember]
        public DateTime OrderDate
        {
            get { return _orderDate; }
            set
            {
                // DateTime equality compares ticks only. A value that differs just in Kind (Utc
                // against Local with the same ticks) counts as unchanged, and the stored Kind
                // stays.
                if (_orderDate != value)
                {
                    _orderDate = value;
                    NotifyPropertyChanged("OrderDate");
                }
            }
        }

        [DataMember]
        public string Supplier
        {
            get { return _supplier; }
            set
            {
                if (_supplier != value)
                {
                    _supplier = value;
                    NotifyPropertyChanged("Supplier");
                }
            }
        }

        [DataMember]
        public Guid SupplierId { get; set; }

        [DataMember]
        public Guid? WorkOrderId { get; set; }

        [DataMember]
        public DateTime PromisedDate
        {
            get { return _promisedDate; }
            set
            {
                if (_promisedDate != value)
                {
                    _promisedDate = value;
                    NotifyPropertyChanged("PromisedDate");
                }
            }
        }

        [DataMember]
        public decimal Subtotal
        {
            get { return _subTotal; }
            set
            {
                // Decimal equality ignores scale. With 10.0 stored, assigning 10.00 compares
                // equal, so the field keeps 10.0 and no notification is raised.
                if (_subTotal != value)
                {
                    _subTotal = value;
                    NotifyPropertyChanged("Subtotal");
                }
            }
        }

        [DataMember]
        public string Status
        {
            get { return _status; }
            set
            {
                if (_status != value)
                {
                    _status = value;
                    NotifyPropertyChanged("Status");
                }
            }
        }

        [DataMember]
        public int StatusId { get; set; }

        [DataMember]
        public bool IsVoid
        {
            get { return _isVoid; }
            set
            {
                if (_isVoid != value)
                {
                    _isVoid = value;
                    NotifyPropertyChanged("IsVoid");
                }
            }
        }

   }
}
