/*
 * Declares thirteen request-reply WCF operations that IAccountPayableService inherits, covering
 * supplier invoices, their payments and credit notes.
 */
using System.ServiceModel;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;

namespace Qualetec.DorlaBex.Service.Contracts
{
    [ServiceContract]
    public interface ISupplierInvoiceService
    {
        [OperationContract]
        FindSupplierInvoiceResponse FindSupplierInvoice(FindSupplierInvoiceRequest request);

        [OperationContract]
        FindSupplierInvoiceSummaryResponse FindSupplierInvoiceSummary(FindSupplierInvoiceSummaryRequest request);

        /// <summary>
        /// Exposed as FindSupplierInvoiceDueSummary, while its message types are
        /// FindSupplierInvoiceDueRequest and FindSupplierInvoiceDueResponse.
        /// </summary>
        [OperationContract]
        FindSupplierInvoiceDueResponse FindSupplierInvoiceDueSummary(FindSupplierInvoiceDueRequest request);

        /// <summary>
        /// FindPaymentSummary, FindPayment, IssuePayment and UpdatePayment use the same request and
        /// response types as the operations of the same names in IAccountReceivableService. A
        /// change to those types therefore reaches both contracts.
        /// </summary>
        [OperationContract]
        FindPaymentSummaryResponse FindPaymentSummary(FindPaymentSummaryRequest request);

        [OperationContract]
        FindSupplierInvoicePaymentResponse FindSupplierInvoicePayment(FindSupplierInvoicePaymentRequest request);

        [OperationContract]
        FindPaymentResponse FindPayment(FindPaymentRequest request);

        [OperationContract]
        AddSupplierInvoiceResponse AddSupplierInvoice(AddSupplierInvoiceRequest request);

        /// <summary>
        /// Shares CreateCreditNoteRequest and CreateCreditNoteResponse with
        /// IInvoiceService.CreateCreditNote.
        /// </summary>
        [OperationContract]
        CreateCreditNoteResponse CreateCreditNote(CreateCreditNoteRequest request);

        [OperationContract]
        UpdateSupplierInvoiceResponse UpdateSupplierInvoice(UpdateSupplierInvoiceRequest request);

        [OperationContract]
        VoidSupplierInvoiceResponse VoidSupplierInvoice(VoidSupplierInvoiceRequest request);

        /// <summary>
        /// PaySupplierInvoice and IssuePayment are separate operations with different message
        /// types.
        /// </summary>
        [OperationContract]
        PaySupplierInvoiceResponse PaySupplierInvoice(PaySupplierInvoiceRequest request);

        [OperationContract]
        IssuePaymentResponse IssuePayment(IssuePaymentRequest request);

        [OperationContract]
        UpdatePaymentResponse UpdatePayment(UpdatePaymentRequest request);
    }
}
