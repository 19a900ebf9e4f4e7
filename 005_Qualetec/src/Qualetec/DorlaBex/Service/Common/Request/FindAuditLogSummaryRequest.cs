/*
 * Paged query for the audit log summaries of one audited item, given by an integer type code and
 * that item's id; the Paging member satisfies IPagingRequest.
 */
using System;
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class FindAuditLogSummaryRequest : RequestBase, IPagingRequest
    {
        [DataMember]
        public Int32 AuditableType { get; set; }

        [DataMember]
        public Guid AuditableId { get; set; }

        [DataMember]
        public System.Linq.Dynamic.Paging Paging { get; set; }
    }
}
