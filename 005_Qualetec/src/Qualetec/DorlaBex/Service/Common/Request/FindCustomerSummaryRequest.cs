/*
 * Paged, date-filtered query for customer summaries, filtering by customer ids, code, status and
 * name, with flags for inactive and cash-sales customers. Unlike FindCustomerRequest it has no
 * constructor, so IncludeInActive starts as false.
 */
using System;
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Service.Common.DTO;
using System.Linq.Dynamic;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class FindCustomerSummaryRequest : RequestBase, IPagingRequest, IDateRequest
    {
        [DataMember]
        public Guid[] CustomerIds { get; set; }

        [DataMember]
        public string CustomerCode { get; set; }

        [DataMember]
        public int CustomerStatus { get; set; }

        [DataMember]
        public string CustomerName { get; set; }

        [DataMember]
        public bool IncludeInActive { get; set; }

        /// <summary>
        /// A nullable integer code, like BalanceOverdue below, so either filter may be left out.
        /// </summary>
        [DataMember]
        public Nullable<int> SalesTransaction { get; set; }

        [DataMember]
        public Nullable<int> BalanceOverdue { get; set; }

        [DataMember]
        public bool IncludeCashSalesCustomer { get; set; }

        [DataMember]
        public Paging Paging { get; set; }

        /// <summary>
        /// These four nullable date members implement IDateRequest, and each may be omitted.
        /// </summary>
        [DataMember]
        public Nullable<int> FilterDateType { get; set; }

        [DataMember]
        public Nullable<int> DatePeriod { get; set; }

        [DataMember]
        public Nullable<DateTime> StartDate { get; set; }

        [DataMember]
        public Nullable<DateTime> EndDate { get; set; }
    }
}
