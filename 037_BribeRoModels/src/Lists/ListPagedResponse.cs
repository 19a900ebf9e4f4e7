/*
 * A list with its member totals, plus one page of its members; each member is a RecipientForList
 * with a created date and a status.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using BribeRo.Models.Recipients;

namespace BribeRo.Models.Lists
{
    [DataContract]
    public class ListPagedResponse : ListResponse
    {
        [DataMember(Name = "page")]
        public PageModel Page { get; set; }

        [DataMember(Name = "members")]
        public IEnumerable<RecipientForList> Members { get; set; }
    }
}
