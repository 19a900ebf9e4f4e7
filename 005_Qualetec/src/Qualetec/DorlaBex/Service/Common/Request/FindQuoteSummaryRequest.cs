/*
 * Paged, date-filterable search request for quote summaries. It narrows by quote ids, quote
 * number, customer, quote-to party, vehicle plate text and an optional integer status.
 */
using System.Runtime.Serialization;
using System.Linq.Dynamic;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class FindQuoteSummaryRequest : RequestBase, IPagingRequest, IDateRequest
    {
        [DataMember]
        public System.Guid[] QuoteIds { get; set; }
        [DataMember]
        public string QuoteNumber { get; set; }
        [DataMember]
        public System.Guid CustomerId { get; set; }
        [DataMember]
        public System.Guid QuoteTo { get; set; }
        [DataMember]
        public string VehiclePlateNumber { get; set; }
        [DataMember]
        public int? StatusId { get; set; }
        /// <summary>
        /// These four nullable members match the date members on the other IDateRequest
        /// implementers: a filter type, a period code, and an explicit start and end.
        /// </summary>
        [DataMember]
        public int? FilterDateType { get; set; }
        [DataMember]
        public int? DatePeriod { get; set; }
        [DataMember]
        public System.DateTime? StartDate { get; set; }
        [DataMember]
        public System.DateTime? EndDate { get; set; }
        [DataMember]
        public Paging Paging 
        {
            get ; set ;
        }
    }
}
