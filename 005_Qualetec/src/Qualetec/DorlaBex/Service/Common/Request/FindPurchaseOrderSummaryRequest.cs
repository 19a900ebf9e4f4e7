/*
 * Paged, date-filterable search request for purchase order summaries. It narrows by order ids,
 * supplier, order number, work order and an optional integer status, plus the nullable date-filter
 * members.
 */
using System.Runtime.Serialization;
using System.Linq.Dynamic;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    
        public class FindPurchaseOrderSummaryRequest : RequestBase, IPagingRequest, IDateRequest
    {
        [DataMember]
        public Paging Paging 
        {
            get ; set ;
        }
        [DataMember]
        public System.Guid[] PurchaseOrderIds { get; set; }
        /// <summary>
        /// SupplierId and WorkOrderId are non-nullable Guids, so they always carry a value.
        /// StatusId and the four date members stay null when unset.
        /// </summary>
        [DataMember]
        public System.Guid SupplierId { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public System.Guid WorkOrderId { get; set; }
        [DataMember]
        public int? StatusId { get; set; }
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
