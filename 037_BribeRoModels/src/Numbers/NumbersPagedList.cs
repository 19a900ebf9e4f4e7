/*
 * One page of numbers: filter holds a filter string, numbers_total counts all entries, numbers
 * holds this page's entries, and page gives the paging details.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BribeRo.Models.Numbers
{
    [DataContract]
    public class NumbersPagedList : ResponseBase
    {
        [DataMember(Name = "filter")]
        public string Filter { get; set; }

        [DataMember(Name = "numbers_total")]
        public int NumbersTotal { get; set; }

        [DataMember(Name = "numbers")]
        public List<NumberBase> Numbers { get; set; }

        [DataMember(Name = "page")]
        public PageModel Page { get; set; }
    }
}
