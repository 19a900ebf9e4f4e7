/*
 * Declares a user data item: code, description, optional supplier and category Guids, nullable
 * QuantiyOnHand, cost pricing type and percentage, trade and cost prices, a UoM string, and
 * labour, inventoried and discount flags.
 */
using System;

namespace Qualetec.DorlaBex.Model
{
    public interface IUserDataItem : IDomainObject
    {
        string UserDataItemCode { get; set; }
        string Description { get; set; }
        Guid? SupplierId { get; set; }
        decimal? QuantiyOnHand { get; set; }
        string UoM { get; set; }
        int? CostPricingType { get; set; }
        decimal? CostPricingPercentage { get; set; }
        decimal? UnitTrade { get; set; }
        decimal? UnitCost { get; set; }
        bool IsLabour { get; set; }
        Guid? CategoryId { get; set; }
        bool Inventoried { get; set; }
        bool AllowDiscount { get; set; }
    }
}
