/*
 * Error detail carried by ResponseBase replies, made up of a code and a description text.
 */
using System.Runtime.Serialization;

namespace BribeRo.Models
{
    [DataContract]
    public class Error
    {
        [DataMember(Name = "code")]
        public string Code { get; set; }

        [DataMember(Name = "description")]
        public string Description { get; set; }
    }
}
