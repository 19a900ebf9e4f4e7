/*
 * Carries one payment against an invoice as plain auto-properties; PaymentMethodId, PaymentStatus
 * and PaymentType are bare ints whose meanings are not defined here.
 */
using System;
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.DTO
{
	[DataContract]
	public class InvoicePayment : DataTransferObject
	{
		[DataMember]
		public Guid InvoiceId { get; set; }

		/// <summary>
		/// Nothing ties Amount to an invoice total or acts on IsVoid; every value is stored as set.
		/// </summary>
		[DataMember]
		public decimal Amount { get; set; }

		[DataMember]
		public Guid EntityId { get; set; }

		[DataMember]
		public bool IsVoid { get; set; }

		[DataMember]
		public string Memo { get; set; }

		[DataMember]
		public DateTime PaymentDate { get; set; }

		[DataMember]
		public int PaymentMethodId { get; set; }

		[DataMember]
		public string PaymentNumber { get; set; }

		[DataMember]
		public int PaymentStatus { get; set; }

		[DataMember]
		public int PaymentType { get; set; }

		[DataMember]
		public string Reference { get; set; }
	}
}
