/*
 * Carries one order for a job, linked by the string JobIdentifier rather than a Guid, with price,
 * freight, fee and GST amounts held as separate decimals.
 */
using System;
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.DTO
{
	[DataContract]
	public class PartsTraderOrder : DataTransferObject
	{
		[DataMember]
		public string JobIdentifier { get; set; }

		[DataMember]
		public string SupplierName { get; set; }

		[DataMember]
		public string PurchaseOrderNumber { get; set; }

		[DataMember]
		public decimal PartsPrice { get; set; }

		[DataMember]
		public decimal Freight { get; set; }

		[DataMember]
		public decimal SuccessFee { get; set; }

		[DataMember]
		public decimal GST { get; set; }

		[DataMember]
		public string Type { get; set; }

		[DataMember]
		public string Status { get; set; }

		/// <summary>
		/// DateOrdered and ExpectedDeliveryDate are nullable, so an unset date stays null instead
		/// of DateTime.MinValue.
		/// </summary>
		[DataMember]
		public DateTime? DateOrdered { get; set; }

		[DataMember]
		public DateTime? ExpectedDeliveryDate { get; set; }

		[DataMember]
		public string PaymentMethod { get; set; }

		[DataMember]
		public string Comments { get; set; }
	}
}
