/*
 * Paged serializable request that names reports by an optional Guid id and an optional integer
 * report type, with Paging for IPagingRequest.
 */
using System.Runtime.Serialization;
using System.Linq.Dynamic;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class FindReportRequest:RequestBase ,IPagingRequest
    {
        [DataMember]
        public System.Guid? ReportId { get; set; }
        [DataMember]
        public int? ReportTypeId { get; set; }
        [DataMember]
        public Paging Paging 
        {
            get ; set ;
        }
    }
}
