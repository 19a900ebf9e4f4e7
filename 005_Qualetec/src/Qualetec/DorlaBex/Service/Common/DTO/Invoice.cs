/*
 * Carries one invoice's data across the service boundary as a data contract, and only members
 * marked DataMember are serialized. Most setters store a new value only when it differs from the
 * current one, then pass the public property name to the inherited NotifyPropertyChanged.
 * ContactId, PaymentTermId, DueDate, Memo, Reference and InvoiceType assign without that call. The
 * validation attributes on InvoiceNumber and Reference are metadata for a validator, and the
 * setters don't enforce them. CreateNew is the factory that gives a fresh invoice a new Id, the
 * open status and a type.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Service.Common.DTO
{
    [DataContract]
    public class Invoice : DataTransferObject, IInvoice
    {
        string _invoiceNumber;
        DateTime _invoiceDate;
        Guid _customerId;
        Guid? _contactId;
        Guid? _vehicleId;
        Guid _paymentTermId;
        DateTime _dueDate;
        int _statusId;
        string _memo;
        string _reference;
        decimal _subTotal;
        decimal _taxTotal;
        decimal _paidAmount;
        bool _isVoid;
        DateTime? _exportedDate;
        Guid? _insuranceCompanyId;
        string _insuranceClaimNumber;

        /// <summary>
        /// InvoiceTo is a separate Guid from CustomerId, and nothing in this class keeps the two in
        /// step. The display fields below are stored exactly as assigned and are never filled in
        /// from CustomerId or VehicleId.
        /// </summary>
        Guid _invoiceTo;
        string _customerName;
        string _phone;
        string _email;
        string _vehicleRego;
        /// <summary>
        /// _mileAge backs the Mileage property, and the name passed to NotifyPropertyChanged is
        /// "Mileage", the property name, not this field's spelling.
        /// </summary>
        string _mileAge;

        int? _invoiceCategory;

        Guid? _workOrderId;
        Guid? _defaultReportId;

        /// <summary>
        /// StringLength(50) and Required are DataAnnotations metadata. A null or 51-character
        /// number still passes through the setter and is rejected only where a validator inspects
        /// these attributes.
        /// </summary>
        [DataMember]
        [StringLength(50)]
        [Required]
        public string InvoiceNumber
        {
            get { return _invoiceNumber; }
            set
            {
                // String != compares by value, so assigning an equal string raises no
                // notification, while null and an empty string count as different values.
                if (_invoiceNumber != value)
                {
                    _invoiceNumber = value;
                    NotifyPropertyChanged("InvoiceNumber");
                }
            }
        }

        [DataMember]
        public Guid CustomerId
        {
            get { return _customerId; }
            set
            {
                // Guid != compares all 16 bytes, so reassigning the same id is a no-op.
                if (_customerId != value)
                {
                    _customerId = value;
                    NotifyPropertyChanged("CustomerId");
                }
            }
        }

        [DataMember]
        public Guid InvoiceTo
        {
            get { return _invoiceTo; }
            set
            {
                if (_invoiceTo != value)
                {
                    _invoiceTo = value;
                    NotifyPropertyChanged("InvoiceTo");
                }
            }
        }

        /// <summary>
        /// ContactId assigns directly, without the comparison or the NotifyPropertyChanged call
        /// that the neighbouring properties make.
        /// </summary>
        [DataMember]
        public Guid? ContactId
        {
            get { return _contactId; }
            set { _contactId = value; }
        }

        [DataMember]
        public Guid? VehicleId
        {
            get { return _vehicleId; }
            set
            {
                // Nullable Guid comparison is lifted: null to null counts as unchanged, and null
                // to any Guid, including Guid.Empty, counts as a change and notifies.
                if (_vehicleId != value)
                {
                    _vehicleId = value;
                    NotifyPropertyChanged("VehicleId");
                }
            }
        }

        /// <summary>
        /// PaymentTermId and DueDate are plain setters, so a listener receives nothing when either
        /// one is changed.
        /// </summary>
        [DataMember]
        public Guid PaymentTermId
        {
            get { return _paymentTermId; }
            set { _paymentTermId = value; }
        }

        [DataMember]
        public DateTime DueDate
        {
            get { return _dueDate; }
            set { _dueDate = value; }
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
        /// InvoiceType is an auto-property with no notification. CreateNew fills it by casting a
        /// TordeMex.InvoiceType value to int, and any integer is accepted.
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

        /// <summary>
        /// Obsolete without the error flag, so code that uses this property still builds with a
        /// warning, and the serializer keeps carrying it as a DataMember.
        /// </summary>
        [DataMember]
        [Obsolete("not used")]
        public Guid? InsuranceCompanyId
        {
            get { return _insuranceCompanyId; }
            set
            {
                if (_insuranceCompanyId != value)
                {
                    _insuranceCompanyId = value;
                    NotifyPropertyChanged("InsuranceCompanyId");
                }
            }
        }

        [DataMember]
        public string InsuranceClaimNumber
        {
            get { return _insuranceClaimNumber; }
            set
            {
                if (_insuranceClaimNumber != value)
                {
                    _insuranceClaimNumber = value;
                    NotifyPropertyChanged("InsuranceClaimNumber");
                }
            }
        }

        [DataMember]
        public string Memo
        {
            get { return _memo; }
            set { _memo = value; }
        }

        /// <summary>
        /// StringLength(50) on Reference is checked only by a validator, because the setter stores
        /// any length and raises no notification.
        /// </summary>
        [DataMember]
        [StringLength(50)]
        public string Reference
        {
            get { return _reference; }
            set { _reference = value; }
        }

        [DataMember]
        public decimal Subtotal
        {
            get { return _subTotal; }
            set
            {
                // Decimal equality ignores scale. If the field holds 10.0 and 10.00 is assigned,
                // the two compare equal, so the stored value keeps one decimal place and nothing
                // fires.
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

        [DataMember]
        public DateTime InvoiceDate
        {
            get { return _invoiceDate; }
            set
            {
                // DateTime equality compares ticks only, so assigning the same instant with a
                // different Kind is treated as unchanged and the old Kind is kept.
                if (_invoiceDate != value)
                {
                    _invoiceDate = value;
                    NotifyPropertyChanged("InvoiceDate");
                }
            }
        }

        [DataMember]
        public decimal PaidAmount
        {
            get { return _paidAmount; }
            set
            {
                if (_paidAmount != value)
                {
                    _paidAmount = value;
                    NotifyPropertyChanged("PaidAmount");
                }
            }
        }

        [DataMember]
        public DateTime? ExportedDate
        {
            get { return _exportedDate; }
            set
            {
                // Lifted comparison on DateTime?: clearing a set date to null counts as a change
                // and notifies.
                if (_exportedDate != value)
                {
                    _exportedDate = value;
                    NotifyPropertyChanged("ExportedDate");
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
        public string Phone
        {
            get { return _phone; }
            set
            {
                if (_phone != value)
                {
                    _phone = value;
                    NotifyPropertyChanged("Phone");
                }
            }
        }

        [DataMember]
        public string Email
        {
            get { return _email; }
            set
            {
                if (_email != value)
                {
                    _email = value;
                    NotifyPropertyChanged("Email");
                }
            }
        }

        [DataMember]
        public string VehicleRego
        {
            get { return _vehicleRego; }
            set
            {
                if (_vehicleRego != value)
                {
                    _vehicleRego = value;
                    NotifyPropertyChanged("VehicleRego");
                }
            }
        }

        [DataMember]
        public string Mileage
        {
            get { return _mileAge; }
            set
            {
                if (_mileAge != value)
                {
                    _mileAge = value;
                    NotifyPropertyChanged("Mileage");
                }
            }
        }

        [DataMember]
        public int? InvoiceCategory
        {
            get { return _invoiceCategory; }
            set
            {
                // int? comparison: null and 0 are different, so moving between them notifies.
                if (_invoiceCategory != value)
                {
                    _invoiceCategory = value;
                    NotifyPropertyChanged("InvoiceCategory");
                }
            }
        }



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
        public Guid? DefaultReportId
        {
            get { return _defaultReportId; }
            set
            {
                if (_defaultReportId != value)
                {
                    _defaultReportId = value;
                    NotifyPropertyChanged("DefaultReportId");
                }
            }
        }


        /// <summary>
        /// The default argument makes CreateNew() produce an ordinary invoice. Passing another
        /// TordeMex.InvoiceType changes only the stored InvoiceType.
        /// </summary>
        public static Invoice CreateNew(TordeMex.InvoiceType invoiceType = TordeMex.InvoiceType.Invoice)
        {
            // The object initializer runs the setters after construction, so StatusId notifies
            // only if the Open value differs from the int default of 0. Every other field keeps
            // its default: null strings, Guid.Empty for CustomerId and InvoiceTo,
            // DateTime.MinValue dates and zero totals.
            return new Invoice()
            {
                Id = Guid.NewGuid(),
                StatusId = (int)TordeMex.InvoiceStatus.Open,
                InvoiceType = (int)invoiceType
            };
        }
    }

    
}
