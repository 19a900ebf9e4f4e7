/*
 * Paged, date-filterable search request for payment summaries. It narrows by payment ids, a
 * nullable payment date, a nullable entity, payment number and status. It also carries the
 * nullable date-filter members shared with other IDateRequest implementers.
 */
using System.Runtime.Serialization;
using System.Linq.Dynamic;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class FindPaymentSummaryRequest:RequestBase,IPagingRequest ,IDateRequest
    {
        [DataMember]
        public Paging Paging 
        {
            get ; set ;
        }
        [DataMember]
        public System.Guid[] PaymentIds { get; set; }
        [DataMember]
        public System.DateTime? PaymentDate { get; set; }
        [DataMember]
        public System.Guid? EntityId { get; set; }
        [DataMember]
        public string PaymentNumber { get; set; }
        /// <summary>
        /// PaymentSatus is a non-nullable TordeMex.PaymentStatus, so it always carries a value: the
        /// enum's default when a caller leaves it unset.
        /// </summary>
        [DataMember]
        public TordeMex.PaymentStatus PaymentSatus { get; set; }
        [DataMember]
        public int? FilterDateType { get; set; }
        [DataMember]
        public int? DatePeriod { get; set; }
        [DataMember]
        public System.DateTime? StartDate { get; set; }
        [DataMember]
        public System.DateTime? EndDate { get; set; }
    }
}
