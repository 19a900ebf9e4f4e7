/*
 * Serializable request that names notes by the id of their owner and by a list of note ids.
 */
using System.Runtime.Serialization;
namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class FindNoteSummaryRequest:RequestBase 
    {
        [DataMember]
        public System.Guid OwnerId { get; set; }
        [DataMember]
        public System.Guid[] NoteIds { get; set; }
    }
}
