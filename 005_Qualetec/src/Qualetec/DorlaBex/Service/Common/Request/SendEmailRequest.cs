/*
 * Describes an outgoing email: sender, To and Cc lists, subject, file attachments, and a message
 * body held as a byte array rather than a string.
 */
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Service.Common.DTO;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class SendEmailRequest : RequestBase
    {
        [DataMember]
        public string From { get; set; }
        [DataMember]
        public string[] To { get; set; }
        [DataMember]
        public string[] Cc { get; set; }
        [DataMember]
        public string Subject { get; set; }
        [DataMember]
        public FileAttachment[] Attachments { get; set; }
        /// <summary>
        /// The body is raw bytes, so any text encoding is applied by whoever fills or reads this
        /// field.
        /// </summary>
        [DataMember] 
        public byte[] Message { get; set; }
    }
}
