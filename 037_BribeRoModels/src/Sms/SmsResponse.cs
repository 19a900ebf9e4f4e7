/*
 * One page of message replies: total counts them all, responses holds this page's MessageResponse
 * entries, and page gives the paging details.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BribeRo.Models.Sms
{
    [DataContract]
    public class SmsResponse : ResponseBase
    {
        [DataMember(Name = "page")]
        public PageModel Page { get; set; }

        [DataMember(Name = "total")]
        public int Total { get; set; }

        [DataMember(Name = "responses")]
        public IEnumerable<MessageResponse> Responses { get; set; }
    }

}
