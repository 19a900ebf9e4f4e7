using System.Runtime.Serialization;

namespace BribeRo.Models.Keywords
{
    [DataContract]
    public class KeywordRequest : KeywordBase
    {
        /// <summary>
        /// Activates the keyword, when watwe send the request that will immediately accept responses sent to this keyword.
        /// </summary>
        [DataMember(Name = "activate")]
        public bool Activate { get; set; }
    }
}
