/*
 * Request naming the message whose statistics are wanted, by message_id.
 */
using System.Runtime.Serialization;

namespace BribeRo.Models.Sms
{
    [DataContract]
    public class SmsStatsRequest
    {
        [DataMember(Name = "message_id")]
        public int MessageId { get; set; }
    }

}
