/*
 * A list's id, name and creation date, together with its ten numbered custom fields.
 */
using System.Runtime.Serialization;

namespace BribeRo.Models.Lists
{
    [DataContract]
    public class ListCustomFieldsResponse : ListResponseBase
    {
        [DataMember(Name = "fields")]
        public CustomFieldSet CustomFields { get; set; }
    }
}
