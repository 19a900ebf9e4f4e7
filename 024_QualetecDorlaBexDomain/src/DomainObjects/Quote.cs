/*
 * Represents a customer quote: number, dates, customer, contact, vehicle, payment term, recipient,
 * insurance details, memo, reference, status and totals. Most setters route through the inherited
 * Set helper with their property name, but QuoteNumber, Memo, Reference, Subtotal and TaxTotal
 * assign directly. Auditing goes through the explicit IAuditable implementation to a quote auditor
 * resolved from ServiceBlock.
 */
using System;
using System.Collections.Generic;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Model;
using Qualetec.Validation;
using System.ComponentModel.DataAnnotations;
using System.Data;
using Qualetec.Auditor.Contract;
using Qualetec.ServiceFactory;

namespace Qualetec.DorlaBex.Domain.DomainObjects
{
    [Serializable]
    public class Quote : DomainObject, IQuote, IAuditable
    {
        private string _quoteNumber;
        private DateTime _quoteDate;
        private Guid _customerId;
        private Nullable<Guid> _contactId;
        private Guid _vehicleId;
        private Guid _paymentTermId;
        private DateTime _deliveryDate;
        private DateTime _expiryDate;
        private string _memo;
        private string _reference;
        private int _statusId;
        private decimal _subTotal;
        private decimal _taxTotal;
        private Nullable<Guid> _insuranceCompanyId;
        private string _insurancePolicyNumber;
        private Guid _quoteTo;
     
        #region Properties
        
        /// <summary>
        /// QuoteNumber is required and capped at 50 characters by annotation, yet its setter skips
        /// Set, unlike the dates and ids below.
        /// </summary>
        [Required]
        [StringLength(50)]
        public string QuoteNumber
        {
            get { return _quoteNumber; }
            set { _quoteNumber = value; }
        }
             

        public DateTime QuoteDate
        {
            get { return _quoteDate; }
            // DateTime fields that are never set hold DateTime.MinValue. QuoteDate, DeliveryDate
            // and ExpiryDate are not checked against one another, so an expiry before the quote
            // date is accepted.
            set { Set(ref _quoteDate, value, "QuoteDate"); }
        }
        

        /// <summary>
        /// CustomerId carries GuidRequired from the validation library. VehicleId, PaymentTermId
        /// and QuoteTo are also non-nullable Guids but carry no such attribute.
        /// </summary>
        [GuidRequired]
        public Guid CustomerId
        {
            get { return _customerId; }
            set { Set(ref _customerId, value, "CustomerId");}
        }
        
        
        /// <summary>
        /// ContactId is nullable, so a quote can have no contact, while the non-nullable ids
        /// default to Guid.Empty.
        /// </summary>
        public Nullable<Guid> ContactId
        {
            get { return _contactId; }
            set { Set(ref _contactId, value, "ContactId"); }
        }    
        

        public Guid VehicleId
        {
            get { return _vehicleId; }
            set { Set(ref _vehicleId, value, "VehicleId"); }
        }


        public Guid PaymentTermId
        {
          get { return _paymentTermId; }
          set { Set(ref _paymentTermId, value, "PaymentTermId"); }
        }
        

        public DateTime DeliveryDate
        {
            get { return _deliveryDate; }
            set { Set(ref _deliveryDate, value, "DeliveryDate"); }
        }


        public DateTime ExpiryDate
        {
            get { return _expiryDate; }
            set { Set(ref _expiryDate,value, "ExpiryDate"); }
        }  


        /// <summary>
        /// Marked obsolete without the error flag, so uses still compile (with a warning) and the
        /// setter still goes through Set.
        /// </summary>
        [Obsolete("not used")]
        public Nullable<Guid> InsuranceCompanyId
        {
          get { return _insuranceCompanyId; }
          set { Set(ref _insuranceCompanyId,value,"InsuranceCompanyId"); }
        }
        

        public Guid QuoteTo
        {
          get { return _quoteTo; }
          set { Set(ref _quoteTo,value,"QuoteTo"); }
        }
        
        [StringLength(20)]
        public string InsurancePolicyNumber
        {
          get{return _insurancePolicyNumber;}
          set { Set(ref _insurancePolicyNumber,value,"InsurancePolicyNumber"); }
        }


        /// <summary>
        /// Memo has no length cap, unlike Reference, which is capped at 50 characters.
        /// </summary>
        public string Memo
        {
          get { return _memo; }
          set { _memo = value; }
        }

        [StringLength(50)]
        public string Reference
        {
          get { return _reference; }
          set { _reference = value; }
        }
        
       
        public int StatusId
        {
          get { return _statusId; }
          set { Set(ref _statusId, value, "StatusId"); }
        }
        
       
        /// <summary>
        /// The totals are stored as given and do not pass through Set.
        /// </summary>
        public decimal Subtotal
        {
            get { return _subTotal; }
            set { _subTotal = value; }
        }


        public decimal TaxTotal
        {
            get { return _taxTotal; }
            set { _taxTotal = value; }
        } 
        #endregion

        /// <summary>
        /// This explicit interface member is reachable only through an IAuditable reference. Each
        /// call resolves IQuoteAuditor anew and forwards this quote with the supplied state,
        /// changed members and session.
        /// </summary>
        void IAuditable.Audit(DataRowState state, List<IModifiedMemberInfo> modifiedMembers, IApplicationSession session)
        {
            ServiceBlock.Resolve<IQuoteAuditor>().Audit(this, state, modifiedMembers, session);
        }
    }
}
