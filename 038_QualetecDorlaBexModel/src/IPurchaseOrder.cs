/*
 * Declares a purchase order: number and date, supplier, payment term and OrderBy Guids, an
 * optional WorkOrderId, ship-to text, promised date, int status, memo, decimal subtotal, tax and
 * paid amounts, and a void flag.
 */
using System;

namespace Qualetec.DorlaBex.Model
{
    public interface IPurchaseOrder : IDomainObject
    {
        string OrderNumber { get; set; }
        DateTime OrderDate { get; set; }
        Guid SupplierId { get; set; }
        Guid PaymentTermId { get; set; }
        Guid? WorkOrderId { get; set; }
        Guid OrderBy { get; set; }
        string ShipTo { get; set; }
        DateTime PromisedDate { get; set; }
        int StatusId { get; set; }
        string Memo { get; set; }
        decimal Subtotal { get; set; }
        decimal TaxTotal { get; set; }
        decimal PaidAmount { get; set; }
        bool IsVoid { get; set; }
    }
}
