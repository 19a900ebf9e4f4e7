/*
 * Request that carries one SmsTemplate to update, under the property name Template.
 */
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Service.Common.DTO;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class UpdateSmsTemplateRequest : RequestBase
    {
        [DataMember]
        public SmsTemplate Template { get; set; }
    }
}
