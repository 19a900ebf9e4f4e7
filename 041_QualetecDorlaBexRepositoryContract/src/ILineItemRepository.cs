/*
 * Declares the line item repository contract: an IQueryable over ILineItem plus a
 * FindLineItemRequest lookup returning a QueryResult.
 */
using System.Linq;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common.Request;

namespace Qualetec.DorlaBex.Repository.Contract
{
    public interface ILineItemRepository : IUnitOfWorkRepository
    {
        IQueryable<ILineItem> Find();
        QueryResult<ILineItem> FindLineItem(FindLineItemRequest request);
    }
}
