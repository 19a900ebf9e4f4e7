/*
 * Holds one audit entry: the Guid and type number of the audited object, a description, and an
 * optional related type and id. Description and type are kept in private auto-properties named
 * like fields, and the public properties read and write them directly with no tracking.
 */
using System;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Domain.DomainObjects
{
    [Serializable]
    public class AuditLog:DomainObject,IAuditLog
    {
        private Guid _auditableId;
        private string _description { get; set; }
        private int _auditableType{get;set;}
        /// <summary>
        /// Both related values are nullable, so an entry with no related object keeps null here
        /// instead of zero or Guid.Empty.
        /// </summary>
        private int? _relatedAuditableType;
        private Guid? _relatedAuditableTypeId;

        public Guid AuditableId
        {
            get { return _auditableId; }
            set { _auditableId = value; }
        }

        public String Description
        {
            get { return _description; }
            set { _description = value; }
        }

        public int AuditableType
        {
            get { return _auditableType; }
            set { _auditableType = value; }
        }

        public int? RelatedAuditableType 
        {
            get { return _relatedAuditableType; }
            set { _relatedAuditableType = value; }
        }

        public Guid? RelatedAuditableTypeId 
        {
            get { return _relatedAuditableTypeId; }
            set { _relatedAuditableTypeId = value; }
        }
    }
}
