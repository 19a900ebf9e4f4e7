using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.DTO
{
    /// <summary>
    /// A file sent with an e-mail: its content, and its name and extension without the dot.
    /// </summary>
    [DataContract]
    public class FileAttachment
    {
        [DataMember]
        public byte[] Data { get; set; }
        [DataMember]
        public string FileName { get; set; }
        [DataMember]
        public string Extension { get; set; }
    }
}
