/*
 * Declares the invoice business contract, covering the invoice lifecycle, its payments and its
 * templates. Invoices can be found, summarised, listed as due, added, updated, deleted, voided,
 * duplicated, imported, credited and linked to a customer. Payments can be received or issued,
 * updated, voided and searched in several shapes. Templates have their own CRUD and can seed a new
 * invoice. Every operation takes one request object and returns a response type of its own.
 */
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;

namespace Qualetec.DorlaBex.Business.Contract
{
    public interface IInvoiceBusiness
    {
        FindInvoiceResponse FindInvoice(FindInvoiceRequest request);
        FindInvoiceSummaryResponse FindInvoiceSummary(FindInvoiceSummaryRequest request);
        FindInvoiceDueResponse FindInvoiceDueSummary(FindInvoiceDueRequest request);
        AddInvoiceResponse AddInvoice(AddInvoiceRequest request);
        /// <summary>
        /// Creating a credit note has its own request and response, separate from AddInvoice.
        /// </summary>
        CreateCreditNoteResponse CreateCreditNote(CreateCreditNoteRequest request);
        UpdateInvoiceResponse UpdateInvoice(UpdateInvoiceRequest request);
        DeleteInvoiceResponse DeleteInvoice(DeleteInvoiceRequest request);
        /// <summary>
        /// Voiding is a separate operation from DeleteInvoice, with its own request and response
        /// types.
        /// </summary>
        VoidInvoiceResponse VoidInvoice(VoidInvoiceRequest request);
        /// <summary>
        /// Received and issued payments share this contract with invoices; update, void and find
        /// follow, each with its own request.
        /// </summary>
        ReceivePaymentResponse ReceivePayment(ReceivePaymentRequest request);
        IssuePaymentResponse IssuePayment(IssuePaymentRequest request);
        UpdatePaymentResponse UpdatePayment(UpdatePaymentRequest request);
        VoidPaymentResponse VoidPayment(VoidPaymentRequest request);
        FindPaymentResponse FindPayment(FindPaymentRequest request);
        /// <summary>
        /// Received invoice payments, payment summaries and invoice payment summaries are three
        /// separate searches, each with its own response type.
        /// </summary>
        FindReceivedInvoicePaymentResponse FindReceivedInvoicePayment(FindReceivedInvoicePaymentRequest request);
        FindPaymentSummaryResponse FindPaymentSummary(FindPaymentSummaryRequest request);
        FindInvoicePaymentResponse FindInvoicePaymentSummary(FindInvoicePaymentRequest request);
        LinkInvoiceToCustomerResponse LinkInvoiceToCustomer(LinkInvoiceToCustomerRequest request);
        FindInvoiceTemplateResponse FindInvoiceTemplate(FindInvoiceTemplateRequest request);
        AddInvoiceTemplateResponse AddInvoiceTemplate(AddInvoiceTemplateRequest request);
        /// <summary>
        /// The response type is spelled UpdateInvoiceTempateResponse, unlike the other template
        /// responses.
        /// </summary>
        UpdateInvoiceTempateResponse UpdateInvoiceTemplate(UpdateInvoiceTemplateRequest request);
        DeleteInvoiceTemplateResponse DeleteInvoiceTemplate(DeleteInvoiceTemplateRequest request);
        /// <summary>
        /// Builds an invoice from a stored template through its own request, separate from
        /// AddInvoice.
        /// </summary>
        CreateInvoiceFromTemplateResponse CreateInvoiceFromTemplate(CreateInvoiceFromTemplateRequest request);
        ImportInvoiceResponse ImportInvoice(ImportInvoiceRequest request);
        DuplicateInvoiceResponse DuplicateInvoice(DuplicateInvoiceRequest request);
    }
}
