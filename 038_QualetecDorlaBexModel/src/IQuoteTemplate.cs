/*
 * Declares a quote template with number, description, memo and totals, where the payment term and
 * insurer are optional Guids, unlike the required PaymentTermId on IQuote.
 */
using System;

namespace Qualetec.DorlaBex.Model
{
    public interface IQuoteTemplate : IDomainObject
    {
        string QuoteNumber { get; set; }
        string Description { get; set; }
        Guid? PaymentTermId { get; set; }
        Guid? InsuranceCompanyId { get; set; }
        string Memo { get; set; }
        decimal Subtotal { get; set; }
        decimal TaxTotal { get; set; }
    }
}
