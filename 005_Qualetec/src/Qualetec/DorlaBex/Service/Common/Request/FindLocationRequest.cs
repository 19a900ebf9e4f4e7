/*
 * Paged serializable request that names one location by its Guid id, with a Paging member for
 * IPagingRequest.
 */
using System.Runtime.Serialization;
using System.Linq.Dynamic;


namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class FindLocationRequest: RequestBase, IPagingRequest
    {
        [DataMember]
        public System.Guid LocationId { get; set; }
        [DataMember]
        public Paging Paging 
        {
            get ; set ;
        }
    }
}
