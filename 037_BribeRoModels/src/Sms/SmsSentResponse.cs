/*
 * A sent message with paging: the message's shared fields, a total, the page details, and this
 * page's recipients.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BribeRo.Models.Sms
{
    [DataContract]
    public class SmsSentResponse : ResponseBase
    {
        [DataMember(Name = "page")]
        public PageModel Page { get; set; }

        [DataMember(Name = "total")]
        public int Total { get; set; }

        [DataMember(Name = "message")]
        public SmsResponseBase Message { get; set; }


        /// <summary>
        /// Here recipients is a list carrying opt-out and delivery status, while in SmsResponseBase
        /// the same key is an int count.
        /// </summary>
        [DataMember(Name = "recipients")]
        public IEnumerable<Recipients.RecipientForSms> Recipients { get; set; }
    }

}
