/*
 * Repository contract for blobs: a composable IQueryable from Find, and a QueryResult of IBlob for
 * a FindBlobRequest.
 */
using System.Linq;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common.Request;

namespace Qualetec.DorlaBex.Repository.Contract
{
    public interface IBlobRepository : IUnitOfWorkRepository
    {
        IQueryable<IBlob> Find();
        QueryResult<IBlob> FindBlob(FindBlobRequest request);
    }
}
