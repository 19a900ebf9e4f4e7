/*
 * Declares an order with a comment, optional order and delivery dates, decimal freight, GST, parts
 * price and success fee, and the status, type, payment method, job and purchase order values held
 * as free strings.
 */
using System;

namespace Qualetec.DorlaBex.Model
{
    public interface IPartsTraderOrder : IDomainObject
    {
        string Comments { get; set; }
        DateTime? DateOrdered { get; set; }
        DateTime? ExpectedDeliveryDate { get; set; }
        decimal Freight { get; set; }
        decimal GST { get; set; }
        string JobIdentifier { get; set; }
        decimal PartsPrice { get; set; }
        string PaymentMethod { get; set; }
        string PurchaseOrderNumber { get; set; }
        string Status { get; set; }
        decimal SuccessFee { get; set; }
        /// <summary>
        /// SupplierId is a required Guid link, and SupplierName keeps the name as text on the
        /// order.
        /// </summary>
        Guid SupplierId { get; set; }
        string SupplierName { get; set; }
        string Type { get; set; }
    }
}
