/*
 * Adds total and active member counts to a list's id, name and creation date.
 */
using System.Runtime.Serialization;

namespace BribeRo.Models.Lists
{
    [DataContract]
    public class ListResponse : ListResponseBase
    {
        [DataMember(Name = "members_total")]
        public int MembersTotal { get; set; }

        [DataMember(Name = "members_active")]
        public int MembersActive { get; set; }
    }
}
