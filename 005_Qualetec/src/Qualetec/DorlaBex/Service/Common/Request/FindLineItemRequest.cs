/*
 * Paged serializable request that names line items by a list of ids and by a single action id,
 * with Paging for IPagingRequest.
 */
using System.Runtime.Serialization;
using System.Linq.Dynamic;
namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class FindLineItemRequest:RequestBase ,IPagingRequest
    {
        [DataMember]
        public System.Guid[] LineItemIds { get; set; }
        [DataMember]
        public System.Guid ActionId { get; set; }
        [DataMember]
        public Paging Paging 
        {
            get ; set ;
        }
    }
}
