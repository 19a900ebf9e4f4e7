/*
 * Holds the editable fields of a quote as a serializable data contract that also implements IQuote
 * and IDomainObject. Most setters store into a private field and call NotifyPropertyChanged with
 * the property's name only when the value actually changes. InsuranceCompanyId and
 * InsurancePolicyNumber assign directly and never notify. CreateNew is the factory that gives a
 * fresh instance its identity and starting status, leaving every other field at its type default.
 */
using System;
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Model;
using System.ComponentModel.DataAnnotations;


namespace Qualetec.DorlaBex.Service.Common.DTO
{
    [DataContract]
    public class Quote : DataTransferObject, IQuote, IDomainObject
    {
        private string _quoteNumber;
        private DateTime _quoteDate;
        private Guid _customerId;
        private Guid? _contactId;
        private Guid _vehicleId;
        private Guid _paymentTermId;
        private DateTime _deliveryDate;
        private DateTime _expiryDate;
        private string _memo;
        private string _reference;
        private int _statusId;
        private decimal _subtotal;
        private decimal _taxTotal;
        private Guid? _insuranceCompanyId;
        private string _insurancePolicyNumber;
        private Guid _quoteTo;

        /// <summary>
        /// StringLength is metadata only. The setter accepts any length, and the 50-character limit
        /// applies only where DataAnnotations validation is run; a null value passes that check.
        /// </summary>
        [DataMember]
        [StringLength(50)]
        public string QuoteNumber
        {
            get { return _quoteNumber; }
            set
            {
                if (_quoteNumber != value)
                {
                    _quoteNumber = value;
                    // The string passed must stay identical to the property name. A rename that
                    // misses the literal reports a name that no property has.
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

        [DataMember]
        public Guid CustomerId
        {
            get { return _customerId; }
            set
            {
                if (_customerId != value)
                {
                    _customerId = value;
                    NotifyPropertyChanged("CustomerId");
                }
            }
        }

        /// <summary>
        /// Guid? values are compared with the lifted operator: null against null counts as equal,
        /// and null against any Guid counts as changed, so clearing a set contact does notify.
        /// </summary>
        [DataMember]
        public Guid? ContactId
        {
            get { return _contactId; }
            set
            {
                if (_contactId != value)
                {
                    _contactId = value;
                    NotifyPropertyChanged("ContactId");
                }
            }
        }

        [DataMember]
        public Guid VehicleId
        {
            get { return _vehicleId; }
            set
            {
                if (_vehicleId != value)
                {
                    _vehicleId = value;
                    NotifyPropertyChanged("VehicleId");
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
        /// Marked obsolete, so compiling code that reads or writes it gives a warning. It keeps
        /// DataMember and is still serialized.
        /// </summary>
        [DataMember]
        [Obsolete("not used")]
        public Guid? InsuranceCompanyId
        {
            get { return _insuranceCompanyId; }
            set
            {
                // Assigns with no equality check and no change notification, unlike the notifying
                // properties around it.
                _insuranceCompanyId = value;
            }
        }

        [DataMember]
        public Guid QuoteTo
        {
            get { return _quoteTo; }
            set
            {
                if (_quoteTo != value)
                {
                    _quoteTo = value;
                    NotifyPropertyChanged("QuoteTo");
                }
            }
        }

        [DataMember]
        [StringLength(20)]
        public string InsurancePolicyNumber
        {
            get { return _insurancePolicyNumber; }
            set
            {
               // Assigns straight to the field and raises no notification. The 20-character limit
               // above is checked only by DataAnnotations validation.
               _insurancePolicyNumber = value;
            }
        }

        [DataMember]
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
        [StringLength(50)]
        public string Reference
        {
            get { return _reference; }
            set
            {
                if (_reference != value)
                {
                    _reference = value;
                    NotifyPropertyChanged("Reference");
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
        /// Each call gets a fresh random Id from Guid.NewGuid and StatusId 1. CustomerId,
        /// VehicleId, PaymentTermId and QuoteTo stay Guid.Empty, the dates stay DateTime.MinValue
        /// and the strings stay null.
        /// </summary>
        public static Quote CreateNew()
        {
            var item = new Quote();
            item.Id = Guid.NewGuid();
            // Going through the property rather than the field raises a StatusId notification,
            // because the default 0 differs from 1.
            item.StatusId = 1;
            return item;
        }
    }
}
