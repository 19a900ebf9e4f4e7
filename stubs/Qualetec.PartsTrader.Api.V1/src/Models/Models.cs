/*
 * Stands in for the PartsTrader V1 API models (the PartsTrader service cannot be had here).
 * Only the members the business layer sets or reads; the order and order-part members are the ones
 * it copies by name into its own PartsTraderOrder / PartsTraderOrderPart records.
 */
using System;

namespace Qualetec.PartsTrader.Api.V1.Models
{
    public class RepairerAuthorisation
    {
        public string UserName { get; set; }
        public string Password { get; set; }
    }

    public class PartsTraderJob
    {
        public string JobIdentifier { get; set; }
        public string VehicleRegistrationNumber { get; set; }
        public Part[] Parts { get; set; }
    }

    public class Part
    {
        public string PartIdentifier { get; set; }
        public string PartNumber { get; set; }
        public string Description { get; set; }
        public int Quantity { get; set; }
    }

    public class Link
    {
        public string Rel { get; set; }
        public string Href { get; set; }
    }

    public class JobStatus
    {
        public string StatusCode { get; set; }
        public Link[] Links { get; set; }
    }

    public class PartsTraderOrder
    {
        public Guid Id { get; set; }
        public string JobIdentifier { get; set; }
        public string PurchaseOrderNumber { get; set; }
        public string SupplierName { get; set; }
        public string Status { get; set; }
        public string Type { get; set; }
        public string PaymentMethod { get; set; }
        public string Comments { get; set; }
        public DateTime? DateOrdered { get; set; }
        public DateTime? ExpectedDeliveryDate { get; set; }
        public decimal PartsPrice { get; set; }
        public decimal Freight { get; set; }
        public decimal SuccessFee { get; set; }
        public decimal GST { get; set; }
        public OrderPart[] Parts { get; set; }
    }

    public class OrderPart
    {
        public Guid Id { get; set; }
        public string PartIdentifier { get; set; }
        public string PartDescription { get; set; }
        public string PartCondition { get; set; }
        public string SupplierCode { get; set; }
        public string Comment { get; set; }
        public int Quantity { get; set; }
        public decimal UnitPrice { get; set; }
        public decimal GST { get; set; }
        public decimal TotalCost { get; set; }
    }
}
