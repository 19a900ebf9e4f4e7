/*
 * Paged serializable request that names an entity by its own id and by a parent id, with a Paging
 * member for IPagingRequest.
 */
using System.Runtime.Serialization;
using System.Linq.Dynamic;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class FindEntitySummaryNameRequest: RequestBase ,IPagingRequest
    {
        [DataMember]
        public System.Guid ParentId { get; set; }
        [DataMember]
        public System.Guid EntityId { get; set; }
        [DataMember]
        public bool IncludeCashSalesEntity { get; set; }
        /// <summary>
        /// The two include flags behave differently: IncludeCashSalesEntity is false when nobody
        /// sets it, while IncludeInActive stays null until a caller sets it.
        /// </summary>
        [DataMember]
        public bool? IncludeInActive { get; set; }
        [DataMember]
        public Paging Paging 
        {
            get ; set ;
        }
    }
}
