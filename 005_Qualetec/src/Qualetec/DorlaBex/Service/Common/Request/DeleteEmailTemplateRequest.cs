/*
 * Names, by id alone, the email template to be deleted.
 */
using System;
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class DeleteEmailTemplateRequest : RequestBase
    {
        [DataMember]
        public Guid EmailTemplateId { get; set; }
    }
}
