/*
 * A send reply that adds a cost and a detailed error.
 */
using System.Runtime.Serialization;

namespace BribeRo.Models.Sms
{
    [DataContract]
    public class SendSmsResponse : SmsResponseBase
    {
        [DataMember(Name = "cost")]
        public float Cost { get; set; }

        /// <summary>
        /// This hides ResponseBase.Error, so the error key deserializes as SendSmsResponseError.
        /// </summary>
        [DataMember(Name = "error")]
        public SendSmsResponseError Error { get; set; }
    }
}
