/*
 * Serializable request that looks up a GST record by its Guid id or by its code text.
 */
using System.Runtime.Serialization;
namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class FindGstRequest:RequestBase 
    {
        [DataMember]
        public System.Guid GstId { get; set; }
        [DataMember]
        public string Code { get; set; }
    }
}
