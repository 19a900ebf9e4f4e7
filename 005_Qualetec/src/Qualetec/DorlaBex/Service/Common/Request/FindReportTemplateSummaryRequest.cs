/*
 * Paged serializable request narrowed only by an optional integer report type, with a Paging
 * member for IPagingRequest.
 */
using System.Runtime.Serialization;
using System.Linq.Dynamic;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class FindReportTemplateSummaryRequest: RequestBase  ,IPagingRequest
    {
        [DataMember]
        public int? ReportTypeId { get; set; }
        [DataMember]
        public Paging Paging 
        {
            get ; set ;
        }
    }
}
