/*
 * Carries one row of an invoice list as a data contract, with a subset of the invoice fields plus
 * InvoiceToName and TotalDue. The properties that notify do so through NotifyPropertyChanged only
 * when the value actually changes, and the rest are plain auto-properties. IsExported is computed
 * from ExportedDate on each read, and Ticked is kept on the local instance without being
 * serialized.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.DTO
{
    [DataContract]
    public class InvoiceSummary : DataTransferObject
    {
        string _customerName;
        string _plateNumber;
        decimal _amount;
        decimal _taxTotal;
        /// <summary>
        /// DueDate is nullable here, unlike the non-nullable DueDate on Invoice, so a summary can
        /// carry no due date at all.
        /// </summary>
        DateTime? _dueDate;
        DateTime _invoiceDate;
        string _invoiceNumber;
        decimal _totalDue;
        int _invoiceStatus;
        bool _isVoid;
        bool _ticked;

        [DataMember]
        public string InvoiceNumber
        {
            get { return _invoiceNumber; }
            set
            {
                if (_invoiceNumber != value)
                {
                    _invoiceNumber = value;
                    NotifyPropertyChanged("InvoiceNumber");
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
        public Guid CustomerId { get; set; }

        [DataMember]
        public Guid InvoiceTo { get; set; }

        [DataMember]
        public string InvoiceToName { get; set; }

        [DataMember]
        public DateTime? DueDate
        {
            get { return _dueDate; }
            set
            {
                if (_dueDate != value)
                {
                    _dueDate = value;
                    NotifyPropertyChanged("DueDate");
                }
            }
        }

        [DataMember]
        public DateTime InvoiceDate
        {
            get { return _invoiceDate; }
            set
            {
                if (_invoiceDate != value)
                {
                    _invoiceDate = value;
                    NotifyPropertyChanged("InvoiceDate");
                }
            }
        }

        /// <summary>
        /// Subtotal is stored in _amount, and the notification still uses the public name
        /// "Subtotal".
        /// </summary>
        [DataMember]
        public decimal Subtotal
        {
            get { return _amount; }
            set
            {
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

        /// <summary>
        /// TotalDue is stored as supplied. It is not derived from Subtotal, TaxTotal or PaidAmount
        /// anywhere in this class.
        /// </summary>
        [DataMember]
        public decimal TotalDue
        {
            get { return _totalDue; }
            set
            {
                if (_totalDue != value)
                {
                    _totalDue = value;
                    NotifyPropertyChanged("TotalDue");
                }
            }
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

        /// <summary>
        /// VehicleId is a non-nullable Guid here, so an instance with no vehicle reads Guid.Empty
        /// rather than null.
        /// </summary>
        [DataMember]
        public Guid VehicleId { get; set; }

        [DataMember]
        public int InvoiceStatus
        {
            get { return _invoiceStatus; }
            set
            {
                if (_invoiceStatus != value)
                {
                    _invoiceStatus = value;
                    NotifyPropertyChanged("InvoiceStatus");
                }
            }
        }

        [DataMember]
        public int? InvoiceCategory { get; set; }

        [DataMember]
        public int InvoiceType { get; set; }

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
        /// ExportedDate is an auto-property with no notification, so a change to it, and with it to
        /// IsExported, is not announced.
        /// </summary>
        [DataMember]
        public DateTime? ExportedDate { get; set; }

        /// <summary>
        /// Because Obsolete is flagged as an error, code can't reference PaymentId directly, but
        /// the data-contract serializer still reads and writes it by reflection.
        /// </summary>
        [DataMember]
        [Obsolete("depricated", true)]
        public Guid PaymentId { get; set; }

        [DataMember]
        public decimal PaidAmount { get; set; }

        /// <summary>
        /// IsExported has no setter and no DataMember, so it is never sent. Each read recomputes
        /// it, for example a null ExportedDate gives false and any date gives true.
        /// </summary>
        public bool IsExported
        {
            get
            {
                return ExportedDate.HasValue;
            }
        }

        [DataMember]
        public Guid? WorkOrderId { get; set; }

        [DataMember]
        public Guid? DefaultReportId { get; set; }

        /// <summary>
        /// Ticked has no DataMember, so it is not serialized and is lost when the row is rebuilt
        /// from received data.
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
    }
}
