/*
 * Holds an e-mail template: its name, a subject line, and a message body stored as bytes rather
 * than a string.
 */
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Service.Common.DTO
{
    [DataContract]
    public class EmailTemplate : DataTransferObject, IEmailTemplate
    {
        [DataMember]
        public string TemplateName { get; set; }
        [DataMember]
        public string Subject { get; set; }
        [DataMember]
        public byte[] Message { get; set; }
    }
}
