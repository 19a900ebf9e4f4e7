using System.Linq;
using System.Runtime.Serialization;

namespace BribeRo.Models.Keywords
{
    [DataContract]
    public class KeywordBase : ResponseBase
    {
        /// <summary>
        /// The keyword you are registering
        /// </summary> 
        [DataMember(Name = "keyword")]
        public string Keyword { get; set; }

        /// <summary>
        /// Mobile phone number the keyword will be assigned to
        /// </summary> 
        [DataMember(Name = "number")]
        public string Number { get; set; }

        /// <summary>
        /// An optional public identifier so the response doesn't need to contain your keyword.
        /// This also allows to cycle which keyword you are using while keeping the Reference the same.
        /// </summary> 
        [DataMember(Name = "reference")]
        public string Reference { get; set; }

        /// <summary>
        /// The list ID that receives respondents who send the keyword from a mobile. Click on the Lists heading for a list ID will be shown.
        /// </summary> 
        [DataMember(Name = "list_id")]
        public int ListId { get; set; }

        /// <summary>
        /// Immediately sends this message to any mobile number that sends the keyword
        /// </summary> 
        [DataMember(Name = "welcome_message")]
        public string WelcomeMessage { get; set; }

        /// <summary>
        /// Sends this message to mobiles already a member of the list specified when they send this keyword 
        /// (e.g. VOTE for Bruce has already subscribed to receive news updates, 
        /// so you could send them a message back saying “Thanks for your vote”
        /// </summary> 
        [DataMember(Name = "members_message")]
        public string MembersMessage { get; set; }

        /// <summary>
        /// Sends a POST message to your server containing response data using application/x-www-form-urlencoded format.
        /// </summary> 
        [DataMember(Name = "forward_url")]
        public string ForwardUrl { get; set; }

        /// <summary>
        /// Sends an email to the specified email address containing response data.
        /// </summary> 
        [DataMember(Name = "forward_email")]
        public string ForwardEmail { get; set; }

        /// <summary>
        /// Sends an SMS to the specified mobile number containing response data.
        /// </summary> 
        [DataMember(Name = "forward_sms")]
        public string ForwardSms { get; set; }
    }
}
