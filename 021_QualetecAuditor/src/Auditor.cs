/*
 * Base class that concrete auditors build on. Each subclass implements the public Audit to inspect
 * a row state and its changed members, then calls the protected Audit helper, which writes one
 * AuditLog record per event. The helper stamps the record with a fresh Id, the session's user and
 * the local time, and persists it at once through the repository. GetCompanyId and TheSame are
 * shared utilities for subclasses.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Qualetec.Auditor.Contract;
using Qualetec.DorlaBex.Domain.DomainObjects;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository;
using Qualetec.DorlaBex.Repository.Loader;

namespace Qualetec.Auditor
{
    public abstract class Auditor:IAuditor
    {
        public abstract void Audit(IAuditable obj, DataRowState state, List<IModifiedMemberInfo> modifiedMembers, IApplicationSession session);

        /// <summary>
        /// The related type and id are optional and stored as given, so a log entry can point at a
        /// second auditable object or at none.
        /// </summary>
        protected void Audit(IApplicationSession session, string description, TordeMex.AuditableType auditableType, Guid auditableId, TordeMex.AuditableType? relatedAuditableType = null, Guid? relatedAuditableId = null)
        {
            var log = new AuditLog
                          {
                              Id = Guid.NewGuid(),
                              Description = description,
                              AuditableType = (int) auditableType,
                              AuditableId = auditableId,
                              RelatedAuditableType = (int?) relatedAuditableType,
                              RelatedAuditableTypeId = relatedAuditableId,
                              CreatedBy  = session == null ? Guid.Empty : session.UserId,
                              UpdatedBy = session == null ? Guid.Empty : session.UserId,
                              CreatedDate = DateTime.Now,
                              UpdatedDate = DateTime.Now,
                          };

            Repositories.AuditLog.PersistNewItem(log);
        }

        protected Guid GetCompanyId()
        {
            return Repositories.CompanyRepository.GetCompany().Id;
        }

        /// <summary>
        /// Null-aware equality: two nulls count as equal, one null never equals a value, otherwise
        /// the left operand's Equals decides.
        /// </summary>
        protected bool TheSame(object a, object b)
        {
            if (a == null && b == null)
                return true;
            if (a == null)
                return false;
            if (b == null)
                return false;
            return a.Equals(b);
        }
    }
}
