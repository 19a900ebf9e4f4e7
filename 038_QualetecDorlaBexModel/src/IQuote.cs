/*
 * Declares a customer quote: number, quote, delivery and expiry dates, customer, vehicle, payment
 * term and QuoteTo Guids, optional contact and insurer, policy number, memo, reference, int
 * status, and decimal totals.
 */
using System;

namespace Qualetec.DorlaBex.Model
{
    public interface IQuote : IDomainObject
    {
        string QuoteNumber { get; set; }
        DateTime QuoteDate { get; set; }
        Guid CustomerId { get; set; }
        Guid? ContactId { get; set; }
        /// <summary>
        /// VehicleId is a required Guid here, while IInvoice makes it nullable; ContactId and
        /// InsuranceCompanyId stay nullable on both.
        /// </summary>
        Guid VehicleId { get; set; }
        Guid PaymentTermId { get; set; }
        DateTime DeliveryDate { get; set; }
        DateTime ExpiryDate { get; set; }
        Guid? InsuranceCompanyId { get; set; }
        Guid QuoteTo { get; set; }
        string InsurancePolicyNumber { get; set; }
        string Memo { get; set; }
        string Reference { get; set; }
        int StatusId { get; set; }
        decimal Subtotal { get; set; }
        decimal TaxTotal { get; set; }
    }
}
