/*
 * Serializable purchase order header. Every property declared here uses the same guarded setter:
 * compare with the backing field, and only on a difference store the value and pass the property's
 * name to the inherited NotifyPropertyChanged. The amounts are stored separately, and nothing here
 * adds Subtotal and TaxTotal or compares PaidAmount with them. CreateNew supplies only a fresh Id.
 */
namespace Qualetec.DorlaBex.Service.Common.DTO
{
    using System;
    using global::System.Runtime.Serialization;
    using global::Qualetec.DorlaBex.Model;
    using System.ComponentModel.DataAnnotations;

    [DataContract]
    public class PurchaseOrder : DataTransferObject, IPurchaseOrder
    {
        private string _orderNumber;
        private DateTime _orderDate;
        private Guid _supplierId;
        private Guid _paymentTermId;
        private string _shipTo;
        private DateTime _promisedDate;
        private int _statusId;
        private string _memo;
        /// <summary>
        /// These backing-field names differ from their properties. The contract and notification
        /// names come from the properties, Subtotal and PaidAmount, not from _subTotal and
        /// _payedAmount.
        /// </summary>
        private decimal _subTotal;
        private decimal _taxTotal;
        private decimal _payedAmount;
        private Guid? _workOrderId;
        private bool _isVoid;
        private Guid _orderBy;

        /// <summary>
        /// Required rejects null, empty or whitespace-only text, and the 50-character limit is
        /// checked only when validation runs. CreateNew leaves OrderNumber null.
        /// </summary>
        [DataMember][StringLength(50)][Required]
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
                // DateTime == compares ticks only, so changing just the Kind of an otherwise equal
                // date counts as no change and the stored Kind stays.
                if (_orderDate != value)
                {
                    _orderDate = value;
                    NotifyPropertyChanged("OrderDate");
                }
            }
        }

        /// <summary>
        /// Non-nullable, so a new order holds Guid.Empty here, as in PaymentTermId and OrderBy,
        /// until one is assigned.
        /// </summary>
        [DataMember]
        public Guid SupplierId
        {
            get { return _supplierId; }
            set
            {
                if (_supplierId != value)
                {
                    _supplierId = value;
                    NotifyPropertyChanged("SupplierId");
                }
            }
        }

        [DataMember]
        public Guid PaymentTermId
        {
            get { return _paymentTermId; }
            set
            {
                if (_paymentTermId != value)
                {
                    _paymentTermId = value;
                    NotifyPropertyChanged("PaymentTermId");
                }
            }
        }

        /// <summary>
        /// Nullable, unlike the other ids. Lifted != treats null over null as no change, and null
        /// over a Guid as a change.
        /// </summary>
        [DataMember]
        public Guid? WorkOrderId
        {
            get { return _workOrderId; }
            set
            {
                if (_workOrderId != value)
                {
                    _workOrderId = value;
                    NotifyPropertyChanged("WorkOrderId");
                }
            }
        }

        [DataMember]
        public Guid OrderBy 
        {
            get { return _orderBy; }
            set
            {
                if (_orderBy != value)
                {
                    _orderBy = value;
                    NotifyPropertyChanged("OrderBy");
                }
            }
        }

        [DataMember][StringLength(255)]
        public string ShipTo
        {
            get { return _shipTo; }
            set
            {
                if (_shipTo != value)
                {
                    _shipTo = value;
                    NotifyPropertyChanged("ShipTo");
                }
            }
        }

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
        public int StatusId
        {
            get { return _statusId; }
            set
            {
                if (_statusId != value)
                {
                    _statusId = value;
                    NotifyPropertyChanged("StatusId");
                }
            }
        }

        [DataMember][StringLength(255)]
        public string Memo
        {
            get { return _memo; }
            set
            {
                if (_memo != value)
                {
                    _memo = value;
                    NotifyPropertyChanged("Memo");
                }
            }
        }

        [DataMember]
        public decimal Subtotal
        {
            get { return _subTotal; }
            set
            {
                // Decimal comparison ignores scale. Setting 100.00 over a stored 100.0 is no
                // change, so the field keeps 100.0 and nothing is notified.
                if (_subTotal != value)
                {
                    _subTotal = value;
                    // This literal must name the property, Subtotal, not the field; the compiler
                    // does not check it.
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

        [DataMember]
        public decimal PaidAmount
        {
            get { return _payedAmount; }
            set
            {
                if (_payedAmount != value)
                {
                    _payedAmount = value;
                    NotifyPropertyChanged("PaidAmount");
                }
            }
        }

        /// <summary>
        /// Only stored: setting it alters no amount and no StatusId here.
        /// </summary>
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

        /// <summary>
        /// Only Id is set: OrderDate and PromisedDate start at DateTime.MinValue, StatusId and
        /// every amount at zero, and IsVoid at false.
        /// </summary>
        public static PurchaseOrder CreateNew()
        {
            return new PurchaseOrder() { Id = Guid.NewGuid() };
        }
    }
}
