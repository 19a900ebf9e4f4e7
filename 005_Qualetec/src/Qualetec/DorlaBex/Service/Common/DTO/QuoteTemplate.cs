/*
 * Holds a reusable quote header: number, description, memo and totals, with optional payment-term
 * and insurance-company Guids. The factory gives new templates their Id.
 */
using System;
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Service.Common.DTO
{
    [DataContract]
    public class QuoteTemplate : DataTransferObject, IQuoteTemplate
    {
        [DataMember]
        public string QuoteNumber { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public Guid? PaymentTermId { get; set; }
        [DataMember]
        public Guid? InsuranceCompanyId { get; set; }
        [DataMember]
        public string Memo { get; set; }
        [DataMember]
        public decimal Subtotal { get; set; }
        [DataMember]
        public decimal TaxTotal { get; set; }

        /// <summary>
        /// Sets only a new Guid Id. The optional ids stay null and both totals stay zero.
        /// </summary>
        public static QuoteTemplate CreateNew()
        {
            return new QuoteTemplate()
            {
                Id = Guid.NewGuid()
            };
        }
    }
}
