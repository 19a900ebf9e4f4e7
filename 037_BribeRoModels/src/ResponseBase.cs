/*
 * Base class that gives derived replies an error object under the error key.
 */
using System.Runtime.Serialization;

namespace BribeRo.Models
{
    [DataContract]
    public class ResponseBase
    {
        [DataMember(Name = "error")]
        public Error Error { get; set; }
    }
}
