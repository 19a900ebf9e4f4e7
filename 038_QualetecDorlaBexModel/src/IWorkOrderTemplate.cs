/*
 * Matches IQuoteTemplate, with WorkOrderNumber in place of QuoteNumber: description, memo, totals,
 * and optional payment term and insurer Guids.
 */
using System;

namespace Qualetec.DorlaBex.Model
{
    public interface IWorkOrderTemplate : IDomainObject
    {
        string WorkOrderNumber { get; set; }
        string Description { get; set; }
        Guid? PaymentTermId { get; set; }
        Guid? InsuranceCompanyId { get; set; }
        string Memo { get; set; }
        decimal Subtotal { get; set; }
        decimal TaxTotal { get; set; }
    }
}
