/*
 * Holds a named SMS template whose message body is kept as bytes. It implements ISMSTemplate.
 */
using System;
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Service.Common.DTO
{
    [DataContract]
    public class SmsTemplate : DataTransferObject, ISMSTemplate
    {
        [DataMember]
        public string TemplateName { get; set; }
        [DataMember]
        public byte[] Message { get; set; }

        /// <summary>
        /// Sets only a new Guid Id. TemplateName and Message stay null until set.
        /// </summary>
        public static SmsTemplate CreateNew()
        {
            return new SmsTemplate()
            {
                Id = Guid.NewGuid()
            };
        }
    }
}
