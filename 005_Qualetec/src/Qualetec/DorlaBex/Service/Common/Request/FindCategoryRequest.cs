/*
 * Paged query for categories, filtering by a category id, a description and an exact category
 * name; the Paging member satisfies IPagingRequest.
 */
using System;
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Service.Common.DTO;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class FindCategoryRequest : RequestBase, IPagingRequest 
    {

        [DataMember]
        public Guid CategoryId { get; set; }

        [DataMember]
        public string Description { get; set; }


        [DataMember]
        public System.Linq.Dynamic.Paging Paging { get; set; }

        [DataMember]
        public string ExactCategoryName { get; set; }
    }
}
