/*
 * Data-contract settings for sorting and paging a query: the order-by field, its direction, and
 * the skip and take row counts.
 */
using System.Linq.Dynamic;
using System.Linq.Expressions;
using System.Runtime.Serialization;

namespace System.Linq.Dynamic
{
       [DataContract]
    public class Paging
    {
      
        [DataMember]
        public string OrderBy { get; set; }

        [DataMember]
        public bool Descending { get; set; }

        [DataMember]
        public int Skip { get; set; }

        [DataMember]
        public int Take { get; set; }
    }
}
