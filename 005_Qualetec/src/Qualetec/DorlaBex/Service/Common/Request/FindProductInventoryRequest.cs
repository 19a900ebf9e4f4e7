/*
 * Paged serializable request that names products by a single id or a list of ids, with a Paging
 * member for IPagingRequest.
 */
using System.Runtime.Serialization;
using System.Linq.Dynamic;



namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]

    public class FindProductInventoryRequest:RequestBase ,IPagingRequest
    {
        [DataMember]
        public System.Guid ProductId { get; set; }
        [DataMember]
        public System.Guid[] ProductIds { get; set; }
        [DataMember]
        public Paging Paging 
        {
            get ; set ;
        }
    }
}
