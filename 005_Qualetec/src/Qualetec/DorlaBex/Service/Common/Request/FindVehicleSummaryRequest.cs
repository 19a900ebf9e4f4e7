/*
 * Describes a paged, date-filtered vehicle summary search by customer, plate, VIN, customer name
 * or a set of vehicle ids, with flags for discontinued vehicles and inactive customers.
 */
using System;
using System.Runtime.Serialization;
using System.Linq.Dynamic;
using Qualetec.DorlaBex.Model;
namespace Qualetec.DorlaBex.Service.Common.Request
{
	[DataContract] 
	public class FindVehicleSummaryRequest : RequestBase, IPagingRequest, IDateRequest
	{
		[DataMember] 
		public Guid CustomerId { get; set; }
		[DataMember] 
		public string VehiclePlate { get; set; }
		[DataMember] 
		public string Vin { get; set; }
		[DataMember] 
		public string CustomerName { get; set; }
		[DataMember] 
		public Guid[] VehicleIds { get; set; }
		/// <summary>
		/// This class has no constructor, so IncludeDiscontinued starts false here, unlike
		/// FindVehicleRequest, where the constructor sets it true.
		/// </summary>
		[DataMember] 
		public bool IncludeDiscontinued { get; set; }
		/// <summary>
		/// Because this is a bool?, it can be left null as a third state, whereas
		/// IncludeDiscontinued is always sent as true or false.
		/// </summary>
		[DataMember] 
		public bool? IncludeInActiveCustomer { get; set; }
		#region IPagingRequest Members
		[DataMember] 
		public Paging Paging { get; set; }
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
