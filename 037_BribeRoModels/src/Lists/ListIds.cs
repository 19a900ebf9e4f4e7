/*
 * Reply carrying a set of list ids under list_ids, plus any error.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace BribeRo.Models.Lists
{
    [DataContract]
    public class ListIds : ResponseBase
    {
        [DataMember(Name = "list_ids")]
        public List<int> Ids { get; set; }
    }
}
