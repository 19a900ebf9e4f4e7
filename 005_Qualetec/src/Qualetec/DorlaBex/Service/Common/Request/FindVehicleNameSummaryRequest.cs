/*
 * Requests paged vehicle name summaries for a single customer id.
 */
using System;
using System.Runtime.Serialization;
using System.Linq.Dynamic;

namespace Qualetec.DorlaBex.Service.Common.Request
{
	[DataContract] 
	public class FindVehicleNameSummaryRequest: RequestBase, IPagingRequest
	{
        [DataMember] 
        public Guid CustomerId { get; set; }
        [DataMember] 
        public Paging Paging { get; set; }
	}
}
