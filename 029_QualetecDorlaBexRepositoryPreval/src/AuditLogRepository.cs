/*
 * Reads audit log entries as summaries that carry the creating user's display name, and adds new
 * entries through the insert command. FindAuditLogSummary hands the request to a nested query
 * command. Its Find left-joins the system's AuditLogs to UserCredentials, and its Execute narrows
 * that result by auditable id and type and optionally pages it.
 */
using System;
using System.Linq;
using System.Linq.Dynamic;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository.Contract;
using Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands;
using Qualetec.DorlaBex.Service.Common;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;

namespace Qualetec.DorlaBex.Repository.Prevalence
{
    public class AuditLogRepository : PrevalenceRepository<IAuditLog>, IAuditLogRepository
    {
        public AuditLogRepository(PrevalenceEngine context) : base(context) { }
        
        protected override ICommand CreateInsertCommand(IAuditLog obj)
        {
            return new AddAuditCommand(obj);
        }

        protected override ICommand CreateUpdateCommand(IAuditLog obj)
        {
            throw new NotImplementedException();
        }

        protected override ICommand CreateDeleteCommand(IAuditLog obj)
        {
            throw new NotImplementedException();
        }

        public override IQueryable<IAuditLog> Find()
        {
            throw new NotImplementedException();
        }

        #region IAuditLogRepository Members
        
        public QueryResult<AuditLogSummary> FindAuditLogSummary(FindAuditLogSummaryRequest request)
        {
            return this.ExecuteQuery(new AuditLogSummaryQuery(request));
        }
        #endregion

        #region [ QueryCommands ]
        private class AuditLogSummaryQuery : QueryCommand<AuditLogSummary>
        {
            private FindAuditLogSummaryRequest request;
            public AuditLogSummaryQuery(FindAuditLogSummaryRequest request)
                : base(null)
            {
                // A null request is rejected at construction so Execute can read its fields
                // without checks.
                if (request == null) throw new ArgumentNullException("request");
                this.request = request;
            }
            

            public override object Execute(object system)
            {
                base.QualetecSystem = system as DorlaBexSystem;
                var paging = request.Paging;
                var totalRows = 0;

                var query = Find();


                // Guid.Empty skips the id filter and an AuditableType of 0 or below skips the type
                // filter; when both are set, an entry must match both.
                if (!request.AuditableId.Equals(Guid.Empty))
                {
                    query = query.Where(q => q.AuditableId.Equals(request.AuditableId));
                }
                if (request.AuditableType > 0)
                {
                    query = query.Where(q => q.AuditableType.Equals(request.AuditableType));
                }

                // The count is taken before Skip and Take, so with 45 matches, Skip 40 and Take
                // 20, Records holds 5 summaries and TotalRows is 45. Without paging, all matches
                // are returned and TotalRows stays 0.
                if (paging!=null)
                {
                    totalRows = query.Count();
                    query = query.Skip(paging.Skip).Take(paging.Take);
                }
                  
                return new QueryResult<AuditLogSummary>()
                {
                    Records = query,
                    TotalRows = totalRows
                };
            }

            protected override IQueryable<AuditLogSummary> Find()
            {
                // The join into AE with DefaultIfEmpty forms a left outer join, so an entry whose
                // CreatedBy matches no user id still appears, with ae null.
                var query =
                    from a in QualetecSystem.AuditLogs
                    join u in QualetecSystem.UserCredentials on a.CreatedBy equals u.Id into AE
                    from ae in AE.DefaultIfEmpty()
                    select new AuditLogSummary()
                    {
                        Id = a.Id,
                        AuditableId = a.AuditableId,
                        Description = a.Description,
                        LogedAt = a.CreatedDate,
                        LogedBy = ae == null ? "" : string.Format("{0} {1}", ae.FirstName, ae.LastName),
                        AuditableType = a.AuditableType,
                        RelatedAuditableType = a.RelatedAuditableType,
                        RelatedAuditableTypeId = a.RelatedAuditableTypeId
                    };

                return query.AsQueryable();
            }
        }
        #endregion [ Query Commands ]
    }
}
