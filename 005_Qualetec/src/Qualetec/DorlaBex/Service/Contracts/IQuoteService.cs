/*
 * Declares thirteen WCF operations that IAccountReceivableService inherits. They cover find, add,
 * update and delete for quotes and for quote templates, plus a summary find, creation from a
 * template, accept, reject and duplicate.
 */
using System.ServiceModel;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;

namespace Qualetec.DorlaBex.Service.Contracts
{
    [ServiceContract]
    public interface IQuoteService
    {
        /// <summary>
        /// Operation names follow method names, so renaming a method changes the operation name for
        /// clients.
        /// </summary>
        [OperationContract]
        FindQuoteResponse FindQuote(FindQuoteRequest request);

        [OperationContract]
        FindQuoteSummaryResponse FindQuoteSummary(FindQuoteSummaryRequest request);

        [OperationContract]
        FindQuoteTemplateResponse FindQuoteTemplate(FindQuoteTemplateRequest request);

        [OperationContract]
        AddQuoteResponse AddQuote(AddQuoteRequest request);

        [OperationContract]
        AddQuoteTemplateResponse AddQuoteTemplate(AddQuoteTemplateRequest request);

        /// <summary>
        /// Parallels CreateInvoiceFromTemplate in IInvoiceService, with its own request and
        /// response types.
        /// </summary>
        [OperationContract]
        CreateQuoteFromTemplateResponse CreateQuoteFromTemplate(CreateQuoteFromTemplateRequest request);

        [OperationContract]
        UpdateQuoteResponse UpdateQuote(UpdateQuoteRequest request);

        [OperationContract]
        UpdateQuoteTempateResponse UpdateQuoteTemplate(UpdateQuoteTemplateRequest request);

        [OperationContract]
        DeleteQuoteResponse DeleteQuote(DeleteQuoteRequest request);

        [OperationContract]
        DeleteQuoteTemplateResponse DeleteQuoteTemplate(DeleteQuoteTemplateRequest request);

        /// <summary>
        /// AcceptQuote and RejectQuote are separate operations with their own message types, apart
        /// from UpdateQuote.
        /// </summary>
        [OperationContract]
        AcceptQuoteResponse AcceptQuote(AcceptQuoteRequest request);

        [OperationContract]
        RejectQuoteResponse RejectQuote(RejectQuoteRequest request);

        [OperationContract]
        DuplicateQuoteResponse DuplicateQuote(DuplicateQuoteRequest request);
    }
}
