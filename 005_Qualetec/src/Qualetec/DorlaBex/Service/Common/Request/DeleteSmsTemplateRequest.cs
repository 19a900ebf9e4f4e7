/*
 * Names, by id alone, the SMS template to be deleted.
 */
using System;
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class DeleteSmsTemplateRequest : RequestBase
    {
        [DataMember]
        public Guid SmsTemplateId { get; set; }
    }
}
