/*
 * Audit entry tied to a record by AuditableId and type; the related type and Id are nullable, so
 * may be absent.
 */
using System;

namespace Qualetec.DorlaBex.Model
{
    public interface IAuditLog : IDomainObject
    {
        Guid AuditableId { get; set; }
        string Description { get; set; }
        int AuditableType { get; set; }
        int? RelatedAuditableType { get; set; }
        Guid? RelatedAuditableTypeId { get; set; }
    }
}
