/*
 * Names, by id alone, the note to be deleted.
 */
using System;
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class DeleteNoteRequest : RequestBase
    {
        [DataMember]
        public Guid NoteId { get; set; }
    }
}
