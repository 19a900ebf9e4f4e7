/*
 * Gives a list view of an audit entry, adding when it was logged and by whom to the AuditLog
 * fields. LogedBy is a display string, not a user Guid. Unlike AuditLog, it implements no model
 * interface and has no factory.
 */
using System;
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.DTO
{
    [DataContract]
    public class AuditLogSummary : DataTransferObject
    {
        [DataMember]
        public Guid AuditableId { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public DateTime LogedAt { get; set; }
        [DataMember]
        public string LogedBy { get; set; }
        [DataMember]
        public int AuditableType { get; set; }
        [DataMember]
        public int? RelatedAuditableType { get; set; }
        [DataMember]
        public Guid? RelatedAuditableTypeId { get; set; }
    }
}
