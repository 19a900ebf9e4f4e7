/*
 * Describes a paged search for work order templates by a set of ids, a number or a description.
 */
using System;
using System.Runtime.Serialization;
using System.Linq.Dynamic;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract] 
    public class FindWorkOrderTemplateRequest : RequestBase, IPagingRequest
	{
        #region IPagingRequest Members

        /// <summary>
        /// These filters share the IPagingRequest region with Paging, but only Paging is paging
        /// data.
        /// </summary>
        [DataMember] 
        public Guid[] WorkOrderIds { get; set; }
        [DataMember]
        public string WorkOrderNumber { get; set; }
        [DataMember] 
        public string WorkOrderDescription { get; set; }
        [DataMember]
        public Paging Paging { get; set; }
        #endregion
	}
}
