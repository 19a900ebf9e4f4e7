using System.Runtime.Serialization;

namespace BribeRo.Models.Keywords
{
    [DataContract]
    public class KeywordResponse : KeywordBase
    {
        /// <summary>
        /// Indicates that the keyword is active (no value indicates that the keyword is not active).
        /// </summary>
        [DataMember(Name = "active")]
        public string Active { get; set; }
    }
}
