/*
 * Records audit entries and returns audit summaries. FindAuditLogSummary reads straight from the
 * repository and passes its TotalRows through. Audit validates the session, opens a unit of work
 * and delegates to the public AuditLog method. AuditLog only registers the entry, so committing is
 * left to whoever owns the unit of work.
 */
using System;
using System.Linq;
using Qualetec.DorlaBex.Business.Contract;
using Qualetec.DorlaBex.Domain.DomainObjects;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository;
using Qualetec.DorlaBex.Repository.Loader;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Exceptions;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.Validation;
using AuditLog = Qualetec.DorlaBex.Service.Common.DTO.AuditLog;

namespace Qualetec.DorlaBex.Business
{
    public class AuditLogBusiness : IAuditLogBusiness
    {
        FindAuditLogSummaryResponse IAuditLogBusiness.FindAuditLogSummary(FindAuditLogSummaryRequest request)
        {
            var result = Repositories.AuditLog.FindAuditLogSummary(request);
            // TotalRows is taken from the repository result, not counted from the returned
            // records.
            var response = new FindAuditLogSummaryResponse
            {
                Success = true,
                AuditLogs = result.Records.ToArray(),
                TotalRows = result.TotalRows
            };

            return response;
        }

        AuditResponse IAuditLogBusiness.Audit(AuditRequest request)
        {
            IApplicationSession session;
            SessionHelper.ValidateSession(request, out session);

            using (var uow = new Repository.UnitOfWork(session))
            {
                AuditLog(request.AuditLog, uow);

                uow.Commit();

                var response = new AuditResponse
                {
                    Success = true
                };

                return response;
            }
        }

        /// <summary>
        /// Converts the DTO onto a new domain entry and registers it in the given unit of work
        /// without committing. Audit commits right after this call, and any other caller must
        /// commit its own unit of work.
        /// </summary>
        public void AuditLog(AuditLog auditLog, IUnitOfWork uow)
        {
            var domainAuditLog = new Qualetec.DorlaBex.Domain.DomainObjects.AuditLog();
            Service.Common.Helper.Convert(auditLog, domainAuditLog);

            uow.RegisterNew(domainAuditLog, Repositories.AuditLog);
        }

    }
}
