/*
 * Reply to an email action that reports whether it succeeded, plus any inherited error.
 */
using System.Runtime.Serialization;

namespace BribeRo.Models.Emails
{
    [DataContract]
    public class EmailActionResult : ResponseBase
    {
        [DataMember(Name = "success")]
        public bool Success { get; set; }
    }
}
