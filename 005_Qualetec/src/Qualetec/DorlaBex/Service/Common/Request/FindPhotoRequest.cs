/*
 * Serializable request that names photos by the Guid of their owner.
 */
using System.Runtime.Serialization;


namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public  class FindPhotoRequest:RequestBase 
    {
        [DataMember]
        public System.Guid OwnerId { get; set; }
    }
}
