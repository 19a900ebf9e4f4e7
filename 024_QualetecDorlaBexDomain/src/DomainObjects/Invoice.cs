using System;
using System.Collections.Generic;
using Qualetec.DorlaBex.Model;
using Qualetec.Validation;
using System.ComponentModel.DataAnnotations;
using Qualetec.Auditor.Contract;
using System.Data;
using Qualetec.ComplextType;

namespace Qualetec.DorlaBex.Domain.DomainObjects
{
    [Serializable]
    public class Invoice : DomainObject, IInvoice, IAuditable
    {
        private string _invoiceNumber;
        private Guid _customerId;
        private Guid? _vehicleId;
        private int _statusId;
        private decimal _subTotal;
        private decimal _totalTax;
        private DateTime _invoiceDate;
        private Guid? _contactId;
        private Guid _paymentTermId;
        private DateTime _dueDate;
        private string _memo;
        private string _reference;
        private decimal _paidAmount;
        private bool _isVoid;
        private int _invoiceType;
        private DateTime? _exportedDate;
        private Guid? _insuranceCompanyId;
        private string _insuranceClaimNumber;
        private Guid _invoiceTo;
        private string _customerName;
        private string _phone;
        private string _email;
        private string _vehicleRego;
        private string _mileAge;
        private int? _invoiceCategory;
        private Guid? _workOrderId;
        private Guid? _defaultReportId;

        /// <summary>
        /// Gets and sets Invoice number
        /// </summary>
        [StringLength(50)]
        [Required]
        public string InvoiceNumber
        {
            get
            {
                return _invoiceNumber;
            }
            set
            {
                _invoiceNumber = value;
            }
        }

        /// <summary>
        /// Gets and sets Invoice date
        /// </summary>
        public DateTime InvoiceDate
        {
            get
            {
                return _invoiceDate;
            }
            set
            {
                Set(ref _invoiceDate, value, "InvoiceDate");
            }
        }

        /// <summary>
        /// Gets and sets Customer Id
        /// </summary>
        [GuidRequired]
        public Guid CustomerId
        {
            get
            {
                return _customerId;
            }
            set
            {
                Set(ref _customerId, value, "CustomerId");
            }
        }

        /// <summary>
        /// Gets and sets entity identifier
        /// </summary>
        [GuidRequired]
        public Guid InvoiceTo
        {
            get
            {
                return _invoiceTo;
            }
            set
            {
                Set(ref _invoiceTo, value, "InvoiceTo");
            }
        }

        /// <summary>
        /// Gets and sets Contact Id.
        /// </summary>
        public Guid? ContactId
        {
            get
            {
                return _contactId;
            }
            set
            {
                Set(ref _contactId, value, "ContactId");
            }
        }

        /// <summary>
        /// Gets and sets Vehicle Id
        /// </summary>
        public Guid? VehicleId
        {
            get
            {
                return _vehicleId;
            }
            set
            {
                Set(ref _vehicleId, value, "VehicleId");
            }
        }

        /// <summary>
        /// Gets and sets Invoice payment term
        /// </summary>
        [GuidRequired]
        public Guid PaymentTermId
        {
            get
            {
                return _paymentTermId;
            }
            set
            {
                Set(ref _paymentTermId, value, "PaymentTermId");
            }
        }

        /// <summary>
        /// Gets and sets invoice due date
        /// </summary>
        public DateTime DueDate
        {
            get
            {
                return _dueDate;
            }
            set
            {
                Set(ref _dueDate, value, "DueDate");
            }
        }

        /// <summary>
        /// Gets and sets Invoice status Id.
        /// </summary>
        public int StatusId
        {
            get
            {
                return _statusId;
            }
            set
            {
                Set(ref _statusId, value, "StatusId");
            }
        }

        /// <summary>
        /// Gets and sets invoice type identifier.
        /// </summary>
        public int InvoiceType
        {
            get
            {
                return _invoiceType;
            }
            set
            {
                _invoiceType = value;
            }
        }

        /// <summary>
        /// Gets and sets whether this invoice is void or not.
        /// </summary>
        public bool IsVoid
        {
            get
            {
                return _isVoid;
            }
            set
            {
                Set(ref _isVoid, value, "IsVoid");
            }
        }
        
        /// <summary>
        /// Gets or sets insurance company identifier.
        /// </summary>
        public Guid? InsuranceCompanyId
        {
            get
            {
                return _insuranceCompanyId;
            }
            set
            {
                Set(ref _insuranceCompanyId, value, "InsuranceCompanyId");
            }
        }
        
        /// <summary>
        /// Gets and sets insurance claim number.
        /// </summary>
        [StringLength(20)]
        public string InsuranceClaimNumber
        {
            get
            {
                return _insuranceClaimNumber;
            }
            set
            {
                Set(ref _insuranceClaimNumber, value, "InsuranceClaimNumber");
            }
        }

        /// <summary>
        /// Gets or sets memo for invoice.
        /// </summary>
        public string Memo
        {
            get
            {
                return _memo;
            }
            set
            {
                _memo = value;
            }
        }

        /// <summary>
        /// Gets and sets Customer reference number.
        /// </summary>
        [StringLength(50)]
        public string Reference
        {
            get
            {
                return _reference;
            }
            set
            {
                _reference = value;
            }
        }

        /// <summary>
        /// Gets and sets Invoice subtotal.
        /// </summary>
        public decimal Subtotal
        {
            get
            {
                return _subTotal;
            }
            set
            {
                _subTotal = value;
            }
        }

        /// <summary>
        /// Gets and sets invoice total tax amount.
        /// </summary>
        public decimal TaxTotal
        {
            get
            {
                return _totalTax;
            }
            set
            {
                _totalTax = value;
            }
        }

        /// <summary>
        /// Gets and sets Invoice paid amount.
        /// </summary>
        public decimal PaidAmount
        {
            get
            {
                return _paidAmount;
            }
            set
            {
                _paidAmount = value;
            }
        }

        /// <summary>
        /// Gets and sets Invoice exported date.
        /// </summary>
        public DateTime? ExportedDate
        {
            get
            {
                return _exportedDate;
            }
            set
            {
                Set(ref _exportedDate, value, "ExportedDate");
            }
        }

        /// <summary>
        /// Gets and sets customer name.
        /// </summary>
        public string CustomerName
        {
            get
            {
                return _customerName;
            }
            set
            {
                _customerName = value;
            }
        }

        /// <summary>
        /// Gets and sets phone number.
        /// </summary>
        public string Phone
        {
            get
            {
                return _phone;
            }
            set
            {
                _phone = value;
            }
        }

        /// <summary>
        /// Gets and sets email address.
        /// </summary>
        public string Email
        {
            get
            {
                return _email;
            }
            set
            {
                _email = value;
            }
        }

        /// <summary>
        /// Gets and sets Vehicle Rego number.
        /// </summary>
        public string VehicleRego
        {
            get
            {
                return _vehicleRego;
            }
            set
            {
                _vehicleRego = value;
            }
        }

        /// <summary>
        /// Gets and sets vehicle mileage.
        /// </summary>
        public string Mileage
        {
            get
            {
                return _mileAge;
            }
            set
            {
                _mileAge = value;
            }
        }

        /// <summary>
        /// Gets and sets invoice category.
        /// </summary>
        public int? InvoiceCategory
        {
            get
            {
                return _invoiceCategory;
            }
            set
            {
                _invoiceCategory = value;
            }
        }

        /// <summary>
        /// Gets or sets work order id.
        /// </summary>
        public Guid? WorkOrderId
        {
            get
            {
                return _workOrderId;
            }
            set
            {
                _workOrderId = value;
            }
        }

        /// <summary>
        /// Gets and sets default report identifier.
        /// </summary>
        public Guid? DefaultReportId
        {
            get
            {
                return _defaultReportId;
            }
            set
            {
                _defaultReportId = value;
            }
        }

        void IAuditable.Audit(DataRowState state, List<IModifiedMemberInfo> modifiedMembers, IApplicationSession session)
        {
            var auditor = ServiceFactory.ServiceBlock.Resolve<IInvoiceAuditor>();
            auditor.Audit(this, state, modifiedMembers, session);
        }
    }
}
