/*
 * Declares fifteen WCF operations that IAccountReceivableService inherits, each mapping one
 * request message to one response. Alongside find, add, update, delete and void for invoices, the
 * contract holds invoice template operations, credit notes, duplication, customer linking and a
 * lookup of received payments.
 */
using System.ServiceModel;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;

namespace Qualetec.DorlaBex.Service.Contracts
{
    [ServiceContract]
    public interface IInvoiceService
    {
        /// <summary>
        /// Operation names come from method names, so renaming a method here changes the WCF
        /// operation name that clients call.
        /// </summary>
        [OperationContract]
        FindInvoiceResponse FindInvoice(FindInvoiceRequest request);

        [OperationContract]
        FindInvoiceSummaryResponse FindInvoiceSummary(FindInvoiceSummaryRequest request);

        [OperationContract]
        AddInvoiceResponse AddInvoice(AddInvoiceRequest request);

        /// <summary>
        /// Uses the same request and response types as ISupplierInvoiceService.CreateCreditNote, so
        /// a change to either type affects both contracts.
        /// </summary>
        [OperationContract]
        CreateCreditNoteResponse CreateCreditNote(CreateCreditNoteRequest request);

        [OperationContract]
        UpdateInvoiceResponse UpdateInvoice(UpdateInvoiceRequest request);

        [OperationContract]
        DeleteInvoiceResponse DeleteInvoice(DeleteInvoiceRequest request);

        [OperationContract]
        VoidInvoiceResponse VoidInvoice(VoidInvoiceRequest request);

        [OperationContract]
        LinkInvoiceToCustomerResponse LinkInvoiceToCustomer(LinkInvoiceToCustomerRequest request);

        [OperationContract]
        FindInvoiceTemplateResponse FindInvoiceTemplate(FindInvoiceTemplateRequest request);

        [OperationContract]
        AddInvoiceTemplateResponse AddInvoiceTemplate(AddInvoiceTemplateRequest request);

        [OperationContract]
        UpdateInvoiceTempateResponse UpdateInvoiceTemplate(UpdateInvoiceTemplateRequest request);

        [OperationContract]
        DeleteInvoiceTemplateResponse DeleteInvoiceTemplate(DeleteInvoiceTemplateRequest request);

        /// <summary>
        /// Creating an invoice from a template is a separate operation with its own message pair,
        /// apart from the template find, add, update and delete operations.
        /// </summary>
        [OperationContract]
        CreateInvoiceFromTemplateResponse CreateInvoiceFromTemplate(CreateInvoiceFromTemplateRequest request);

        [OperationContract]
        FindReceivedInvoicePaymentResponse FindReceivedInvoicePayment(FindReceivedInvoicePaymentRequest request);

        [OperationContract]
        DuplicateInvoiceResponse DuplicateInvoice(DuplicateInvoiceRequest request);
    }
}
