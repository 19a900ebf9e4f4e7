/*
 * Repository contract for custom lists: Find returns a composable IQueryable, and FindCustomList
 * answers a FindCustomListRequest with a QueryResult.
 */
using System.Linq;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common.Request;

namespace Qualetec.DorlaBex.Repository.Contract
{
    public interface ICustomListRepository : IUnitOfWorkRepository
    {
        IQueryable<ICustomList> Find();
        QueryResult<ICustomList> FindCustomList(FindCustomListRequest request);
    }
}
