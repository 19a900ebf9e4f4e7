/*
 * Serializable request that names a note by its own id and by the id of its owner.
 */
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class FindNoteRequest:RequestBase 
    {
        [DataMember]
        public System.Guid OwnerId { get; set; }
        [DataMember]
        public System.Guid NoteId { get; set; }
    }
}
