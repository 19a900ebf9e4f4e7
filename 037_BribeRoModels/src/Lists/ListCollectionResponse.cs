/*
 * One page of lists: lists_total counts all lists, lists holds this page's ListResponse entries,
 * and page gives the paging details.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BribeRo.Models.Lists
{
    [DataContract]
    public class ListCollectionResponse : ResponseBase
    {
        [DataMember(Name = "lists_total")]
        public int ListsTotal { get; set; }

        [DataMember(Name = "lists")]
        public IEnumerable<ListResponse> Lists { get; set; }

        [DataMember(Name = "page")]
        public PageModel Page { get; set; }
    }
}
