/*
 * Declares the quote repository contract: an IQueryable over IQuote, an entity lookup and a
 * QuoteSummary lookup, each request-driven.
 */
using System.Linq;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;

namespace Qualetec.DorlaBex.Repository.Contract
{
    public interface IQuoteRepository : IUnitOfWorkRepository
    {
        IQueryable<IQuote> Find();
        QueryResult<IQuote> FindQuote(FindQuoteRequest request);
        QueryResult<QuoteSummary> FindQuoteSummary(FindQuoteSummaryRequest request);
    }
}
