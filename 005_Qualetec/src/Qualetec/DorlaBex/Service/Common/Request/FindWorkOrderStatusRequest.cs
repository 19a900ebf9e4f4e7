/*
 * Requests paged work order statuses for a set of work order ids.
 */
using System;
using System.Runtime.Serialization;
using System.Linq.Dynamic;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract] 
    public class FindWorkOrderStatusRequest : RequestBase, IPagingRequest
    {
        #region IPagingRequest Members

        [DataMember]
        public Paging Paging { get; set; }
        /// <summary>
        /// WorkOrderIds sits inside the region labelled IPagingRequest Members but is a separate
        /// filter field, not paging data.
        /// </summary>
        [DataMember]
        public Guid[] WorkOrderIds { get; set; }

        #endregion
    }
}
