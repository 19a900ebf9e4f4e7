/*
 * Serializable request that names a preference by its Guid id and by an integer preference type.
 */
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class FindPreferenceRequest:RequestBase 
    {
        [DataMember]
        public System.Guid PreferenceId { get; set; }
        [DataMember]
        public int PreferenceType { get; set; }
    }
}
