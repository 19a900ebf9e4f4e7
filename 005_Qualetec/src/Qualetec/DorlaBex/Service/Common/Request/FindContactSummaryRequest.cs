/*
 * Paged query for contact summaries; both flags are non-nullable Booleans, so OnlyHaveEmail and
 * OnlyHaveMobile are always sent as true or false.
 */
using System;
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class FindContactSummaryRequest : RequestBase, IPagingRequest 
    {
        [DataMember]
        public Boolean OnlyHaveEmail { get; set; }
        [DataMember]
        public Boolean OnlyHaveMobile { get; set; }
        [DataMember]
        public System.Linq.Dynamic.Paging Paging { get; set; }
    }
}
