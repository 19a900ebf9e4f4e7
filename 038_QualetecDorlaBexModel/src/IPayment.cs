/*
 * Declares a payment: its date and number, the owning entity's Guid, int method, type and status
 * codes, reference and memo text, a decimal amount and a void flag.
 */
using System;

namespace Qualetec.DorlaBex.Model
{
    public interface IPayment : IDomainObject
    {
        DateTime PaymentDate { get; set; }
        string PaymentNumber { get; set; }
        Guid EntityId { get; set; }
        int PaymentMethodId { get; set; }
        string Reference { get; set; }
        string Memo { get; set; }
        int PaymentType { get; set; }
        int PaymentStatus { get; set; }
        decimal Amount { get; set; }
        bool IsVoid { get; set; }
    }
}
