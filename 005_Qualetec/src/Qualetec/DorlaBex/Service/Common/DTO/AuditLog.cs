/*
 * Describes one audit entry: the item it concerns, given by type code and Guid, plus an optional
 * second related item given the same way. The static factory stamps each new entry with a fresh
 * Id, so callers need not set one.
 */
using System;
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Service.Common.DTO
{
    [DataContract]
    public class AuditLog : DataTransferObject, IAuditLog
    {
        [DataMember]
        public Guid AuditableId { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public int AuditableType { get; set; }
        [DataMember]
        public int? RelatedAuditableType { get; set; }
        [DataMember]
        public Guid? RelatedAuditableTypeId { get; set; }

        /// <summary>
        /// Builds an unsaved entry whose Id is a new random Guid. When the entry concerns only one
        /// item, the related type and id are left null; for example, CreateNewAuditLog("Saved", 3,
        /// id) sets both related fields to null.
        /// </summary>
        public static AuditLog CreateNewAuditLog(string description, int auditableType, Guid auditableId, int? relatedAuditableType = null, Guid? relatedAuditableTypeId = null)
        {
            return new AuditLog()
            {
                Id = Guid.NewGuid(),
                Description = description,
                AuditableType = auditableType,
                AuditableId = auditableId,
                RelatedAuditableType = relatedAuditableType,
                RelatedAuditableTypeId = relatedAuditableTypeId
            };
        }
    }
}
