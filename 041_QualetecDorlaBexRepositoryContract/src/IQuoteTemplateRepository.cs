/*
 * Declares the quote template repository contract: an IQueryable over IQuoteTemplate plus a
 * FindQuoteTemplateRequest lookup.
 */
using System.Linq;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common.Request;

namespace Qualetec.DorlaBex.Repository.Contract
{
    public interface IQuoteTemplateRepository : IUnitOfWorkRepository
    {
        IQueryable<IQuoteTemplate> Find();
        QueryResult<IQuoteTemplate> FindQuoteTemplate(FindQuoteTemplateRequest request);
    }
}
