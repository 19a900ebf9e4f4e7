/*
 * Paged serializable request that names templates by an optional report id and an optional Guid
 * template id. ReportId is an integer here, while FindReportRequest types it as a Guid.
 */
using System.Runtime.Serialization;
using System.Linq.Dynamic;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class FindReportTemplateRequest: RequestBase  ,IPagingRequest
    {
        [DataMember]
        public int? ReportId { get; set; }
        [DataMember]
        public System.Guid? ReportTemplateId { get; set; }
        [DataMember]
        public Paging Paging 
        {
            get ; set ;
        }
    }
}
