using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.SMS
{
    /// <summary>
    /// One text message and its recipients' numbers; it travels inside SendSMSRequest.
    /// </summary>
    [DataContract]
    public class SMSMessage
    {
        [DataMember]
        public string[] To { get; set; }

        [DataMember]
        public string Message { get; set; }
    }
}
