/*
 * Declares a price-book entry: product code and description, decimal cost and sell, a unit
 * description, and the SupplierId Guid.
 */
using System;

namespace Qualetec.DorlaBex.Model
{
    public interface IProductPriceBook : IDomainObject
    {
        string ProductCode { get; set; }
        string ProductDescription { get; set; }
        decimal UnitCost { get; set; }
        decimal UnitSell { get; set; }
        string UnitDescription { get; set; }
        Guid SupplierId { get; set; }
    }
}
