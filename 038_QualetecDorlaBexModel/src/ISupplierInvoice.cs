/*
 * Declares a supplier invoice: invoice and order numbers, invoice, due and promised dates,
 * supplier and payment term Guids, int status and type, memo, decimal subtotal, tax and paid
 * amounts, and a void flag.
 */
using System;

namespace Qualetec.DorlaBex.Model
{
    public interface ISupplierInvoice : IDomainObject
    {
        string SupplierInvoiceNumber { get; set; }
        string OrderNumber { get; set; }
        DateTime SupplierInvoiceDate { get; set; }
        DateTime SupplierInvoiceDueDate { get; set; }
        Guid SupplierId { get; set; }
        Guid PaymentTermId { get; set; }
        DateTime PromisedDate { get; set; }
        int StatusId { get; set; }
        int InvoiceType { get; set; }
        string Memo { get; set; }
        decimal Subtotal { get; set; }
        decimal TaxTotal { get; set; }
        decimal PaidAmount { get; set; }
        bool IsVoid { get; set; }
        /// <summary>
        /// ExportedDate and WorkOrderId are nullable, so an invoice can exist unexported and
        /// without a work order link.
        /// </summary>
        DateTime? ExportedDate { get; set; }
        Guid? WorkOrderId { get; set; }
    }
}
