/*
 * Shape of a send error after the rewrite in ServiceUtility: code and description text, with the
 * failed and opted-out numbers under invalids.
 */
using System.Runtime.Serialization;

namespace BribeRo.Models.Sms
{
    [DataContract]
    public class SendSmsResponseErrorDescription
    {
        [DataMember(Name = "fails")]
        public System.Collections.Generic.List<string> Fails { get; set; }

        [DataMember(Name = "optouts")]
        public System.Collections.Generic.List<string> Optouts { get; set; }
    }

    [DataContract]
    public class SendSmsResponseError 
    {
        [DataMember(Name = "code")]
        public string Code { get; set; }

        [DataMember(Name = "description")]
        public string Description { get; set; }

        /// <summary>
        /// Filled when ServiceUtility moves the original description object here for a body that
        /// contains RECIPIENTS_ERROR.
        /// </summary>
        [DataMember(Name = "invalids")]
        public SendSmsResponseErrorDescription Invalids { get; set; }

    }
}
