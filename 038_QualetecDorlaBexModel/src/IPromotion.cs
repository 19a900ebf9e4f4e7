/*
 * Declares a promotion: name, description, start and expiry date-times, and a decimal discount
 * percentage and commission.
 */
using System;

namespace Qualetec.DorlaBex.Model
{
    public interface IPromotion : IDomainObject
    {
        string PromotionName { get; set; }
        string PromotionDescription { get; set; }
        DateTime StartDateTime { get; set; }
        DateTime ExpiryDateTime { get; set; }
        decimal DiscountPercentage { get; set; }
        decimal Commission { get; set; }
    }
}
