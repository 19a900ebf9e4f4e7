/*
 * Paged query for the custom lists of one integer list type, with an optional nullable integer
 * list id.
 */
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class FindCustomListRequest : RequestBase, IPagingRequest
    {
        [DataMember]
        public int CustomListTypeId { get; set; }

        [DataMember]
        public int? CustomListId { get; set; }
        
        [DataMember]
        public System.Linq.Dynamic.Paging Paging { get; set; }
    }
}
