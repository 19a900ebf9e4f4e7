/*
 * Serializable summary row for a work order with customer, plate, totals, due date, status and
 * mechanics. Most setters compare the new value with the stored one and call NotifyPropertyChanged
 * with the property's name only when they differ. CustomerId, InvoiceTo, InvoiceToName and JobType
 * are auto-properties and never notify. Every value is stored as given; nothing here derives
 * TotalDue from Subtotal and TaxTotal.
 */
using System;
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.DTO
{
    [DataContract]
    public class WorkOrderSummary : DataTransferObject
    {
        #region Backing Field
        private string _workOrderNumber;
        private DateTime _workOrderDate;
        private string _customerName;
        private string _plateNumber;
        /// <summary>
        /// _amount backs the Subtotal property, and its notification uses the name Subtotal.
        /// </summary>
        private decimal _amount;
        private decimal _taxTotal;
        private DateTime? _dueDate;
        private decimal _totalDue;
        private int _statusId;
        /// <summary>
        /// Mechanics is held as a single string, not a list.
        /// </summary>
        private string _mechanics;
        #endregion

        [DataMember]
        public string WorkOrderNumber
        {
            get { return _workOrderNumber; }
            set
            {
                // Strings are compared by value, so assigning an equal string built elsewhere
                // raises nothing.
                if (_workOrderNumber != value)
                {
                    _workOrderNumber = value;
                    // Each literal must match its property name; if it doesn't, listeners of the
                    // real name are never told.
                    NotifyPropertyChanged("WorkOrderNumber");
                }
            }
        }

        [DataMember]
        public DateTime WorkOrderDate
        {
            get { return _workOrderDate; }
            set
            {
                // DateTime equality compares ticks only, so a value that differs only in Kind
                // counts as unchanged and is not stored.
                if (_workOrderDate != value)
                {
                    _workOrderDate = value;
                    NotifyPropertyChanged("WorkOrderDate");
                }
            }
        }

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
        public Guid CustomerId
        {
            get; set;
        }
        [DataMember]
        public Guid InvoiceTo
        {
            get; set;
        }

        [DataMember]
        public string InvoiceToName
        {
            get; set;
        }
        [DataMember]
        public string PlateNumber
        {
            get { return _plateNumber; }
            set
            {
                if (_plateNumber != value)
                {
                    _plateNumber = value;
                    NotifyPropertyChanged("PlateNumber");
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

        /// <summary>
        /// Has no backing field and no notification, unlike StatusId above.
        /// </summary>
        [DataMember]
        public int? JobType
        {
            get;
            set;
        }

        [DataMember]
        public decimal Subtotal
        {
            get { return _amount; }
            set
            {
                // Decimal equality ignores scale, so changing 5.0 to 5.00 counts as no change and
                // the old scale stays.
                if (_amount != value)
                {
                    _amount = value;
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
        public decimal TotalDue
        {
            get { return _totalDue; }
            set
            {
                if(_totalDue!= value)
                {
                    _totalDue = value;
                    NotifyPropertyChanged("TotalDue");
                }
            }
        }

        [DataMember]
        public DateTime? DueDate
        {
            get { return _dueDate; }
            set
            {
                // The nullable comparison is lifted: null to null is no change, and null to a date
                // is a change.
                if (_dueDate != value)
                {
                    _dueDate = value;
                    NotifyPropertyChanged("DueDate");
                }
            }
        }
        [DataMember]
        public string Mechanics
        {
            get { return _mechanics; }
            set
            {
                if (_mechanics != value)
                {
                    _mechanics = value;
                    NotifyPropertyChanged("Mechanics");
                }
            }
        }
    }


}
