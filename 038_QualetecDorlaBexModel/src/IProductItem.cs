/*
 * Declares a product: code, part number, unit, barcode and website text, optional category, bin
 * location and default supplier Guids, a cost, four sell prices, a pricing percentage and
 * discount, and int codes for price, product, tax, costing and internal type.
 */
using System;

namespace Qualetec.DorlaBex.Model
{
    public interface IProductItem : IDomainObject
    {
        string ProductCode { get; set; }
        string PartNumber { get; set; }
        string Unit { get; set; }
        int? UnitOfMeasure { get; set; }
        string ProductDescription { get; set; }
        Guid? CategoryId { get; set; }
        string Barcode { get; set; }
        int PriceTypeId { get; set; }
        /// <summary>
        /// These price fields are non-nullable decimals, while ILineItem declares UnitCost,
        /// UnitSell, PricingTypePercentage and Discount as nullable and PriceTypeId as int?.
        /// </summary>
        decimal UnitCost { get; set; }
        decimal UnitSell { get; set; }
        decimal UnitSell2 { get; set; }
        decimal UnitSell3 { get; set; }
        decimal UnitSell4 { get; set; }
        decimal PricingTypePercentage { get; set; }
        Guid? BinLocation { get; set; }
        decimal Discount { get; set; }
        Guid? DefaultSupplierId { get; set; }
        string ProductWebsite { get; set; }
        bool IsDiscontinued { get; set; }
        int ProductType { get; set; }
        int TaxType { get; set; }
        int CostingType { get; set; }
        int InternalType { get; set; }
    }
}
