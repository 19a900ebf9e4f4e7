/*
 * Declares a work order: number and date, customer, vehicle, payment term and InvoiceTo Guids,
 * optional contact and insurer, policy and claim numbers, memo, reference, int status, optional
 * job type, and decimal totals.
 */
using System;

namespace Qualetec.DorlaBex.Model
{
    public interface IWorkOrder : IDomainObject
    {
        string WorkOrderNumber { get; set; }
        DateTime WorkOrderDate { get; set; }
        Guid CustomerId { get; set; }
        Guid? ContactId { get; set; }
        Guid VehicleId { get; set; }
        Guid PaymentTermId { get; set; }
        /// <summary>
        /// DueDate is nullable here, unlike the required DueDate on IInvoice.
        /// </summary>
        DateTime? DueDate { get; set; }
        Guid? InsuranceCompanyId { get; set; }
        Guid InvoiceTo { get; set; }
        string InsurancePolicyNumber { get; set; }
        string InsuranceClaimNumber { get; set; }
        string Memo { get; set; }
        string Reference { get; set; }
        int StatusId { get; set; }
        int? JobType { get; set; }
        decimal Subtotal { get; set; }
        decimal TaxTotal { get; set; }
    }
}
