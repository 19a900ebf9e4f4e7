/*
 * Carries a stored file: the owner's Guid, a display name, a description, the file name and
 * extension as separate strings, and the full content as bytes, which is sent whole in each
 * message.
 */
using System;
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Service.Common.DTO
{
    [DataContract]
    public class Document : DataTransferObject, IDocument
    {
        [DataMember]
        public string DocumentName { get; set; }
        [DataMember]
        public Guid OwnerId { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string FileExtension { get; set; }
        [DataMember]
        public string FileName { get; set; }
        [DataMember]
        public byte[] Content { get; set; }
    }
}
