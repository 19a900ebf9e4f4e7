/*
 * Declares one part on an order, tied to its parent by OrderId, with condition, description,
 * identifier and supplier code strings, an int quantity, and decimal unit price, total cost and
 * GST.
 */
using System;

namespace Qualetec.DorlaBex.Model
{
    public interface IPartsTraderOrderPart : IDomainObject
    {
        string Comment { get; set; }
        decimal GST { get; set; }
        Guid OrderId { get; set; }
        string PartCondition { get; set; }
        string PartDescription { get; set; }
        string PartIdentifier { get; set; }
        int Quantity { get; set; }
        string SupplierCode { get; set; }
        decimal TotalCost { get; set; }
        decimal UnitPrice { get; set; }
    }
}
