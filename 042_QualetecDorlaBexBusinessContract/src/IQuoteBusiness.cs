/*
 * Declares quote operations: finding quotes, summaries and templates; adding, updating and
 * deleting both quotes and quote templates; creating a quote from a template; and accepting,
 * rejecting and duplicating a quote. Every member takes one request object and returns its own
 * response type, and none takes a unit of work.
 */
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;

namespace Qualetec.DorlaBex.Business.Contract
{
    public interface IQuoteBusiness
    {
        FindQuoteResponse FindQuote(FindQuoteRequest request);
        FindQuoteSummaryResponse FindQuoteSummary(FindQuoteSummaryRequest request);
        FindQuoteTemplateResponse FindQuoteTemplate(FindQuoteTemplateRequest request);
        AddQuoteResponse AddQuote(AddQuoteRequest request);
        AddQuoteTemplateResponse AddQuoteTemplate(AddQuoteTemplateRequest request);
        CreateQuoteFromTemplateResponse CreateQuoteFromTemplate(CreateQuoteFromTemplateRequest request);
        UpdateQuoteResponse UpdateQuote(UpdateQuoteRequest request);
        UpdateQuoteTempateResponse UpdateQuoteTemplate(UpdateQuoteTemplateRequest request);
        DeleteQuoteResponse DeleteQuote(DeleteQuoteRequest request);
        DeleteQuoteTemplateResponse DeleteQuoteTemplate(DeleteQuoteTemplateRequest request);
        AcceptQuoteResponse AcceptQuote(AcceptQuoteRequest request);
        RejectQuoteResponse RejectQuote(RejectQuoteRequest request);
        DuplicateQuoteResponse DuplicateQuote(DuplicateQuoteRequest request);
    }
}
