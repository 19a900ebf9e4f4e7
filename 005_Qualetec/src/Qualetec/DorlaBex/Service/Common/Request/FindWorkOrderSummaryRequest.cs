/*
 * Describes a paged, date-filtered work order summary search. It can filter by work order ids,
 * customer, invoice-to party, work order number, plate, status and job type.
 */
using System;
using System.Runtime.Serialization;
using System.Linq.Dynamic;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class FindWorkOrderSummaryRequest : RequestBase, IPagingRequest, IDateRequest
    {
        #region IPagingRequest Members

        [DataMember]
        public Paging Paging { get; set; }
        [DataMember]
        public Guid[] WorkOrderIds { get; set; }
        [DataMember]
        public Guid CustomerId { get; set; }
        /// <summary>
        /// InvoiceTo is a Guid id here rather than a name string.
        /// </summary>
        [DataMember]
        public Guid InvoiceTo { get; set; }
        [DataMember]
        public string WorkOrderNumber { get; set; }
        [DataMember]
        public string PlateNumber { get; set; }
        /// <summary>
        /// StatusId and JobType are nullable ints, so each can be left null, unlike the Guid
        /// filters above, which always carry a value.
        /// </summary>
        [DataMember] 
        public int? StatusId { get; set; }
        [DataMember]
        public int? JobType { get; set; }
        #endregion


        #region IDateRequest Members

        [DataMember]
        public int? FilterDateType { get; set; }
        [DataMember]
        public int? DatePeriod { get; set; }
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public DateTime? EndDate { get; set; }

        #endregion
    }

}
