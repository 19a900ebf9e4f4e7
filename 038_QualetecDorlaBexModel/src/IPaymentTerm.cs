/*
 * Declares a payment term: name, description, an int DueId and days due, and a decimal discount
 * with its own day count.
 */
namespace Qualetec.DorlaBex.Model
{
    public interface IPaymentTerm : IDomainObject
    {
        string PaymentTermName { get; set; }
        string Description { get; set; }
        int DueId { get; set; }
        int DaysDue { get; set; }
        decimal Discount { get; set; }
        int DaysDiscount { get; set; }
    }
}
