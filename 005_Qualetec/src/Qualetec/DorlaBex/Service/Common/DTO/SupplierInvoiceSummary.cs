/*
 * Holds one supplier invoice's listing row as a serializable data contract: invoice number and
 * dates, supplier, status, totals, void flag, payment link and export date. Notifying properties
 * store into private fields and call NotifyPropertyChanged only when the value changes.
 * SupplierId, StatusId, InvoiceType, PaymentId and WorkOrderId are auto-properties that never
 * notify. IsExported is computed from ExportedDate on each read, and Ticked is kept out of the
 * serialized contract.
 */
using System;
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.DTO
{
    [DataContract]
    public class SupplierInvoiceSummary : DataTransferObject
    {
        #region MemberVariables

        /// <summary>
        /// The private fields carry no DataMember. Serialization reads and writes through the
        /// properties, so the member names on the wire follow the property names.
        /// </summary>
        private string _supplierInvoiceNumber;
        private string _orderNumber;
        private DateTime _supplierInvoiceDate;
        private DateTime _supplierInvoiceDueDate;
        private string _supplier;
        private string _status;
        private decimal _subtotal;
        private bool _isVoid;
        private bool _ticked;
        private decimal _totalDue;
        private DateTime? _exportedDate;
        #endregion

        #region Properties

        [DataMember]
        public string SupplierInvoiceNumber
        {
            get { return _supplierInvoiceNumber; }
            set
            {
                if (_supplierInvoiceNumber != value)
                {
                    _supplierInvoiceNumber = value;
                    NotifyPropertyChanged("SupplierInvoiceNumber");
                }
            }
        }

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
        public DateTime SupplierInvoiceDate
        {
            get { return _supplierInvoiceDate; }
            set
            {
                if (_supplierInvoiceDate != value)
                {
                    _supplierInvoiceDate = value;
                    NotifyPropertyChanged("SupplierInvoiceDate");
                }
            }
        }

        /// <summary>
        /// The invoice date and the due date are set independently; nothing here checks that the
        /// due date comes after the invoice date.
        /// </summary>
        [DataMember]
        public DateTime SupplierInvoiceDueDate
        {
            get { return _supplierInvoiceDueDate; }
            set
            {
                if (_supplierInvoiceDueDate != value)
                {
                    _supplierInvoiceDueDate = value;
                    NotifyPropertyChanged("SupplierInvoiceDueDate");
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
        public decimal Subtotal
        {
            get { return _subtotal; }
            set
            {
                if (_subtotal != value)
                {
                    _subtotal = value;
                    NotifyPropertyChanged("Subtotal");
                }
            }
        }

        /// <summary>
        /// TotalDue is stored as assigned and is not derived from Subtotal. A change in scale
        /// alone, such as 40.0 to 40.00, compares equal and does not notify.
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

        /// <summary>
        /// InvoiceType and StatusId are raw integers with no validation or notification here.
        /// </summary>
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

        [DataMember]
        public Guid PaymentId { get; set; }

        /// <summary>
        /// Date that this object was exported to the external system. NULL mean that it is not yet exported.
        /// </summary>
        [DataMember]
        public DateTime? ExportedDate
        {
            get { return _exportedDate; }
            set
            {
                // The DateTime? comparison is lifted: assigning a date to a null field notifies,
                // and so does clearing it back to null, while two nulls compare equal and stay
                // silent.
                if (_exportedDate != value)
                {
                    _exportedDate = value;
                    NotifyPropertyChanged("ExportedDate");
                }
            }
        }
        [DataMember]
        public Guid? WorkOrderId { get; set; }

        #endregion

        #region Operations

        /// <summary>
        /// Read-only and computed on each access from ExportedDate.HasValue, so it needs no field;
        /// it has no DataMember and is not serialized. Setting ExportedDate from null to a date
        /// makes this true. Only the name ExportedDate is notified, so no separate event is raised
        /// for IsExported.
        /// </summary>
        public bool IsExported
        {
            get { return ExportedDate.HasValue; }
        }

        #endregion Operations
        #region Ticked

        /// <summary>
        /// Without DataMember, this selection flag stays with the instance that set it and is not
        /// serialized.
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

        #endregion

    }
}
