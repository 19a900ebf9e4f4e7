/*
 * A recipient together with its list id and that recipient's custom field values, held as a string
 * dictionary.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BribeRo.Models.Recipients
{
    [DataContract]
    public class RecipientCustomFields : RecipientBase
    {
        [DataMember(Name = "list_id")]
        public int ListId { get; set; }

        [DataMember(Name = "fields")]
        public Dictionary<string, string> CustomFields { get; set; }
    }
}
