/*
 * Repository contract for communication logs: Find returns a composable IQueryable, and
 * FindCommunicationLog answers its request with a QueryResult of entities.
 */
using System.Linq;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common.Request;

namespace Qualetec.DorlaBex.Repository.Contract
{
    public interface ICommunicationLogRepository : IUnitOfWorkRepository
    {
        IQueryable<ICommunicationLog> Find();
        QueryResult<ICommunicationLog> FindCommunicationLog(FindCommunicationLogRequest request);
    }
}
