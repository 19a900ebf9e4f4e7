/*
 * Request body that assigns custom field values for a list: list_id picks the list and fields maps
 * each key to its text value.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace BribeRo.Models.Recipients
{
    [DataContract]
    public class RecipientAddCustomFields
    {
        [DataMember(Name = "list_id")]
        public int ListId { get; set; }

        [DataMember(Name = "fields")]
        public Dictionary<string,string> CustomFields { get; set; }
    }
}
