/*
 * Paging details attached to paged replies: a count and a page number, both integers.
 */
using System.Runtime.Serialization;

namespace BribeRo.Models
{
    [DataContract]
    public class PageModel
    {
        [DataMember(Name = "count")]
        public int Count { get; set; }

        [DataMember(Name = "number")]
        public int Number { get; set; }
    }
}
