/*
 * Joins an invoice to a payment by Guid and holds a decimal PaymentAmount for that pairing.
 */
using System;

namespace Qualetec.DorlaBex.Model
{
    public interface IInvoicePayment : IDomainObject
    {
        Guid InvoiceId { get; set; }
        Guid PaymentId { get; set; }
        decimal PaymentAmount { get; set; }
    }
}
