/*
 * Declares the location repository contract: an IQueryable over ILocation plus a
 * FindLocationRequest lookup returning a QueryResult.
 */
using System.Linq;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common.Request;

namespace Qualetec.DorlaBex.Repository.Contract
{
    public interface ILocationRepository : IUnitOfWorkRepository
    {
        IQueryable<ILocation> Find();
        QueryResult<ILocation> FindLocation(FindLocationRequest request);
    }
}
