/*
 * Carries a single work order id.
 */
using System;
using System.Runtime.Serialization;
using System.Linq.Dynamic;

namespace Qualetec.DorlaBex.Service.Common.Request
{
	[DataContract] 
	public class FindWorkOrderRequest : RequestBase
	{
		[DataMember] 
		public Guid WorkOrderId { get; set; }
	}
}
