/*
 * Serializable request that names kit items by a kitset header id, by a list of kit item ids and
 * by a list of related item ids.
 */
using System.Runtime.Serialization;


namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class FindProductKitItemRequest: RequestBase 
    {
        [DataMember]
        public System.Guid KitsetHeaderId { get; set; }
        [DataMember]
        public System.Guid[] KitItemIds { get; set; }
        [DataMember]
        public System.Guid[] RelatedItemIds { get; set; }
    }
}
