/*
 * Declares supplier-invoice operations: finding invoices, their summaries and those due, finding
 * payments, their summaries and an invoice's payments, adding, updating and voiding an invoice,
 * creating a credit note, paying an invoice, and issuing or updating a payment. Every member is
 * request-in, response-out, with no unit-of-work parameter.
 */
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;

namespace Qualetec.DorlaBex.Business.Contract
{
    public interface ISupplierInvoiceBusiness
    {
        FindSupplierInvoiceResponse FindSupplierInvoice(FindSupplierInvoiceRequest request);
        FindSupplierInvoiceSummaryResponse FindSupplierInvoiceSummary(FindSupplierInvoiceSummaryRequest request);
        FindSupplierInvoiceDueResponse FindSupplierInvoiceDueSummary(FindSupplierInvoiceDueRequest request);
        FindPaymentSummaryResponse FindPaymentSummary(FindPaymentSummaryRequest request);
        FindPaymentResponse FindPayment(FindPaymentRequest request);
        FindSupplierInvoicePaymentResponse FindSupplierInvoicePayment(FindSupplierInvoicePaymentRequest request);
        AddSupplierInvoiceResponse AddSupplierInvoice(AddSupplierInvoiceRequest request);
        CreateCreditNoteResponse CreateCreditNote(CreateCreditNoteRequest request);
        UpdateSupplierInvoiceResponse UpdateSupplierInvoice(UpdateSupplierInvoiceRequest request);
        VoidSupplierInvoiceResponse VoidSupplierInvoice(VoidSupplierInvoiceRequest request);
        /// <summary>
        /// Paying an invoice and issuing a payment are declared as separate operations with
        /// separate request types.
        /// </summary>
        PaySupplierInvoiceResponse PaySupplierInvoice(PaySupplierInvoiceRequest request);
        IssuePaymentResponse IssuePayment(IssuePaymentRequest request);
        UpdatePaymentResponse UpdatePayment(UpdatePaymentRequest request);
    }
}
