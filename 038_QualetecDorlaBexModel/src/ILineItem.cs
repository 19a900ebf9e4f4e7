/*
 * Declares one line of a transaction: its ActionId Guid, an optional product link with the
 * product's code, part number, description and unit held as text, optional category and supplier
 * Guids, and int codes for line type, subtype, tax, costing and Sequence.
 */
using System;

namespace Qualetec.DorlaBex.Model
{
    public interface ILineItem : IDomainObject
    {
        Guid ActionId { get; set; }
        Guid? ProductId { get; set; }
        string ProductCode { get; set; }
        string PartNumber { get; set; }
        string ProductDescription { get; set; }
        string Unit { get; set; }
        Guid? CategoryId { get; set; }
        int? PriceTypeId { get; set; }
        decimal? PricingTypePercentage { get; set; }
        /// <summary>
        /// UnitCost, UnitSell, TaxAmount, Discount, Quantity and QtyReceived are nullable decimals,
        /// unlike the non-nullable price fields on IProductItem, so code reading them has to handle
        /// null.
        /// </summary>
        decimal? UnitCost { get; set; }
        decimal? UnitSell { get; set; }
        decimal? TaxAmount { get; set; }
        decimal? Discount { get; set; }
        Guid? SupplierId { get; set; }
        int LineItemType { get; set; }
        int LineItemSubType { get; set; }
        decimal? Quantity { get; set; }
        decimal? QtyReceived { get; set; }
        /// <summary>
        /// RelatedLineItemId is a nullable Guid that can hold another line item's id.
        /// </summary>
        Guid? RelatedLineItemId { get; set; }
        int TaxType { get; set; }
        int CostingType { get; set; }
        int Sequence { get; set; }
    }
}
