/*
 * Repository contract for audit logs: Find yields IAuditLog entities, while FindAuditLogSummary
 * answers a request with AuditLogSummary DTO rows instead of entities.
 */
using System.Linq;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;

namespace Qualetec.DorlaBex.Repository.Contract
{
    public interface IAuditLogRepository : IUnitOfWorkRepository
    {
        IQueryable<IAuditLog> Find();
        QueryResult<AuditLogSummary> FindAuditLogSummary(FindAuditLogSummaryRequest request);
    }
}
