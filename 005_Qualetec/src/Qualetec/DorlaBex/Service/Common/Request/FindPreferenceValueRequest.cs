/*
 * Serializable request that names a preference value by its own id, the id of its preference, a
 * description text and an integer preference type.
 */
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class FindPreferenceValueRequest:RequestBase 
    {
        [DataMember]
        public System.Guid Id { get; set; }
        [DataMember]
        public System.Guid PreferenceId { get; set; }
        [DataMember]
        public string PreferenceDescription { get; set; }
        [DataMember]
        public int PreferenceType { get; set; }
    }
}
