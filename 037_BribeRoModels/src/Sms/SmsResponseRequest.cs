/*
 * Request model with an optional message id and keyword id, plus keyword, number and msisdn
 * strings; the ids are nullable so either can be left out.
 */
using System.Runtime.Serialization;

namespace BribeRo.Models.Sms
{
    [DataContract]
    public class SmsResponseRequest
    {
        [DataMember(Name = "message_id")]
        public int? MessageId { get; set; }

        [DataMember(Name = "keyword_id")]
        public int? KeywordId { get; set; }

        [DataMember(Name = "keyword")]
        public string Keyword { get; set; }

        [DataMember(Name = "number")]
        public string Number { get; set; }

        [DataMember(Name = "msisdn")]
        public string Msisdn { get; set; }
    }

}
