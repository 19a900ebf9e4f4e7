/*
 * Declares the audit business contract: a summary search, a request-based audit call and a direct
 * log write inside a caller's unit of work.
 */
using Qualetec.DorlaBex.Repository;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;

namespace Qualetec.DorlaBex.Business.Contract
{
    public interface IAuditLogBusiness
    {
        FindAuditLogSummaryResponse FindAuditLogSummary(FindAuditLogSummaryRequest request);
        AuditResponse Audit(AuditRequest request);
        /// <summary>
        /// Takes an AuditLog DTO and an IUnitOfWork instead of a request/response pair, and returns
        /// nothing.
        /// </summary>
        void AuditLog(AuditLog auditLog, IUnitOfWork uow);
    }
}
