/*
 * Paged serializable request that names products by a list of Guid ids, with a Paging member for
 * IPagingRequest.
 */
using System.Runtime.Serialization;
using System.Linq.Dynamic;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class FindProductItemRequest:RequestBase ,IPagingRequest
    {
        [DataMember]
        public Paging Paging 
        {
            get ; set ;
        }
        [DataMember]
        public System.Guid[] ProductIds { get; set; }
    }
}
