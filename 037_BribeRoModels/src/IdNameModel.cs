/*
 * An id-and-name pair; SmsResponseBase uses it for the list a message targets.
 */
using System.Runtime.Serialization;

namespace BribeRo.Models
{
    [DataContract]
    public class IdNameModel
    {
        [DataMember(Name = "id")]
        public int Id { get; set; }

        [DataMember(Name = "name")]
        public string Name { get; set; }
    }
}
