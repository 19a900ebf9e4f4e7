/*
 * Declares two request-reply WCF operations, FindAuditLogSummary and Audit. ICompanyService
 * inherits this contract, so both operations are also part of that contract.
 */
using System.ServiceModel;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;

namespace Qualetec.DorlaBex.Service.Contracts
{
    [ServiceContract]
    public interface IAuditLogService
    {
        [OperationContract]
        FindAuditLogSummaryResponse FindAuditLogSummary(FindAuditLogSummaryRequest request);

        [OperationContract]
        AuditResponse Audit(AuditRequest request);
    }
}
