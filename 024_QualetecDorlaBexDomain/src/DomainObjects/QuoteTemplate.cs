/*
 * Stores a reusable quote pattern: a number and description, an optional payment term and
 * insurance company, a memo and preset totals. Every setter assigns its field directly.
 */
using System;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Model;
using System.ComponentModel.DataAnnotations;

namespace Qualetec.DorlaBex.Domain.DomainObjects
{
    [Serializable]
    public class QuoteTemplate : DomainObject, IQuoteTemplate
    {
        private string _quoteNumber;
        private string _description;        
        private Nullable<Guid> _paymentTermId;        
        private Nullable<Guid> _insuranceCompanyId;
        private string _memo;
        private decimal _subtotal;
        private decimal _taxTotal;

        /// <summary>
        /// QuoteNumber and Description are both required when validated. Only QuoteNumber is capped
        /// (at 50 characters), so the description has no length limit.
        /// </summary>
        [Required]
        [StringLength(50)]
        public string QuoteNumber
        {
            get { return _quoteNumber; }
            set { _quoteNumber = value; }
        }

        [Required]
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        /// <summary>
        /// Unlike on Quote, the payment term here is nullable, so a template can leave it unset.
        /// </summary>
        public Nullable<Guid> PaymentTermId
        {
            get { return _paymentTermId; }
            set { _paymentTermId = value; }
        }

        public Nullable<Guid> InsuranceCompanyId
        {
            get { return _insuranceCompanyId; }
            set { _insuranceCompanyId = value; }
        }

        [StringLength(255)]
        public string Memo
        {
            get { return _memo; }
            set { _memo = value; }
        }

        public decimal Subtotal
        {
            get { return _subtotal; }
            set { _subtotal = value; }
        }

        public decimal TaxTotal
        {
            get { return _taxTotal; }
            set { _taxTotal = value; }
        }
    }
}
