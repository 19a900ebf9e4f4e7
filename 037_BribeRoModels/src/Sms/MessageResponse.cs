/*
 * One inbound reply to a message: the message and list it belongs to, when it was received, the
 * first name, last name and msisdn with it, and the reply text.
 */
using System;
using System.Runtime.Serialization;

namespace BribeRo.Models.Sms
{
    /// <summary>
    /// It does not derive from ResponseBase, so it has no error field; SmsResponse carries these in
    /// Responses.
    /// </summary>
    [DataContract]
    public class MessageResponse
    {
        [DataMember(Name = "id")]
        public int Id { get; set; }

        [DataMember(Name = "list_id")]
        public int ListId { get; set; }

        [DataMember(Name = "message_id")]
        public int MessageId { get; set; }

        [DataMember(Name = "received_at")]
        public DateTime ReceivedAt { get; set; }

        [DataMember(Name = "first_name")]
        public string FirstName { get; set; }

        [DataMember(Name = "last_name")]
        public string LastName { get; set; }

        [DataMember(Name = "msisdn")]
        public string Msisdn { get; set; }

        [DataMember(Name = "response")]
        public string Response { get; set; }

    }
}
