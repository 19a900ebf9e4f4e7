/*
 * Shared fields of a sent message: its id, its send time, a recipient count under recipients, and
 * the target list as an id-name pair.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BribeRo.Models.Sms
{
    public class SmsResponseBase : ResponseBase
    {
        [DataMember(Name = "message_id")]
        public int MessageId { get; set; }

        [DataMember(Name = "send_at")]
        public DateTime SendAt { get; set; }

        [DataMember(Name = "recipients")]
        public int RecipientsCount { get; set; }

        [DataMember(Name = "list")]
        public IdNameModel List { get; set; }
    }
}
