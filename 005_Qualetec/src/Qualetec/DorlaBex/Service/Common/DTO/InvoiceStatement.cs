/*
 * Pairs an entity's name, code and two address lines with one invoice's number, due date and
 * amount, all as auto-properties that raise no change notification when assigned.
 */
using System;
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.DTO
{
	[DataContract]
	public class InvoiceStatement : DataTransferObject 
	{
		[DataMember]
		public Guid EntityId { get; set; }

		[DataMember]
		public string EntityName { get; set; }

		[DataMember]
		public string AddressLine1 { get; set; }

		[DataMember]
		public string AddressLine2 { get; set; }

		[DataMember]
		public string EntityCode { get; set; }	

		[DataMember]
		public DateTime InvoiceDueDate { get; set; }

		[DataMember]
		public string InvoiceNumber { get; set; }

		[DataMember]
		public decimal InvoiceAmount { get; set; }
	}
}
