/*
 * Request body for sending an SMS: the message text, destination numbers, the sender name, an
 * optional scheduled time and list id, two callback URLs, validity, a reply email, a shared-sender
 * flag and a country code.
 */
using System;
using System.Runtime.Serialization;

namespace BribeRo.Models.Sms
{
    [DataContract]
    public class SendSmsRequest
    {
        [DataMember(Name = "message")]
        public string MessageText { get; set; }

        [DataMember(Name = "to")]
        public string[] ToNumbers { get; set; }

        [DataMember(Name = "from")]
        public string FromName { get; set; }

        /// <summary>
        /// SendAt and ListId are nullable so they can be left unset, while Validity and FromShared
        /// are not and default to 0 and false.
        /// </summary>
        [DataMember(Name = "send_at")]
        public DateTime? SendAt { get; set; }

        [DataMember(Name = "list_id")]
        public int? ListId { get; set; }

        [DataMember(Name = "dlr_callback")]
        public string DlrCallback { get; set; }

        [DataMember(Name = "replies_callback")]
        public string RepliesCallback { get; set; }

        [DataMember(Name = "validity")]
        public int Validity { get; set; }

        [DataMember(Name = "replies_to_email")]
        public string RepliesToEmail { get; set; }

        [DataMember(Name = "from_shared")]
        public bool FromShared { get; set; }

        [DataMember(Name = "countrycode")]
        public string CountryCode { get; set; }
    }

}
