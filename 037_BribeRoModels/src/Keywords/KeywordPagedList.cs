/*
 * One page of keywords: keywords_total is the overall count, keywords holds this page's
 * KeywordResponse entries, and page gives the paging details.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BribeRo.Models.Keywords
{
    [DataContract]
    public class KeywordPagedList : ResponseBase
    {
        [DataMember(Name = "keywords_total")]
        public int KeywordTotal { get; set; }

        [DataMember(Name = "keywords")]
        public List<KeywordResponse> Keywords { get; set; }

        [DataMember(Name = "page")]
        public PageModel Page { get; set; }
    }
}
