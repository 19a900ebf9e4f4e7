/*
 * Wraps a single SMSMessage for sending.
 */
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Service.Common.SMS;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract] 
    public class SendSMSRequest : RequestBase
    {
        [DataMember]
        public SMSMessage Message { get; set; }
	}
}
