/*
 * Declares a customer invoice: its number and dates, Guid links to the customer, contact, vehicle,
 * payment term, insurer, work order and report, int status, type and category codes, and decimal
 * subtotal, tax and paid amounts.
 */
using System;

namespace Qualetec.DorlaBex.Model
{
    public interface IInvoice : IDomainObject
    {
        string InvoiceNumber { get; set; }
        DateTime InvoiceDate { get; set; }
        Guid CustomerId { get; set; }
        Guid InvoiceTo { get; set; }
        /// <summary>
        /// ContactId, VehicleId, InsuranceCompanyId, WorkOrderId and DefaultReportId are nullable,
        /// so an invoice can have none of these links, while CustomerId, InvoiceTo and
        /// PaymentTermId are plain Guids and cannot be null.
        /// </summary>
        Guid? ContactId { get; set; }
        Guid? VehicleId { get; set; }
        Guid PaymentTermId { get; set; }
        DateTime DueDate { get; set; }
        int StatusId { get; set; }
        int InvoiceType { get; set; }
        bool IsVoid { get; set; }
        Guid? InsuranceCompanyId { get; set; }
        string InsuranceClaimNumber { get; set; }
        string Memo { get; set; }
        string Reference { get; set; }
        decimal Subtotal { get; set; }
        decimal TaxTotal { get; set; }
        decimal PaidAmount { get; set; }
        DateTime? ExportedDate { get; set; }
        /// <summary>
        /// CustomerName, Phone, Email, VehicleRego and Mileage are plain strings kept on the
        /// invoice itself beside the Guid links; Mileage is a string here, while IVehicle.Mileage
        /// is an int.
        /// </summary>
        string CustomerName { get; set; }
        string Phone { get; set; }
        string Email { get; set; }
        string VehicleRego { get; set; }
        string Mileage { get; set; }
        int? InvoiceCategory { get; set; }
        Guid? WorkOrderId { get; set; }
        Guid? DefaultReportId { get; set; }
    }
}
