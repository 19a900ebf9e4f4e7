/*
 * Lists a document's names and description without its owner or content, so a list of documents
 * carries no file bytes.
 */
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.DTO
{
    [DataContract]
    public class DocumentSummary : DataTransferObject
    {
        [DataMember]
        public string DocumentName { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string FileName { get; set; }
        [DataMember]
        public string FileExtension { get; set; }
    }
}
