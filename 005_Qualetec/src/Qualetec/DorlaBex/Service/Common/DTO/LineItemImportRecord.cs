/*
 * Carries one imported invoice line as plain auto-properties, with HeaderId as a Guid; it does not
 * derive from DataTransferObject.
 */
using System;
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.DTO
{
	[DataContract]
	public class LineItemImportRecord
	{
		[DataMember]
		public Guid HeaderId { get; set; }

		/// <summary>
		/// No amounts here are derived; Discount, TaxAmount and both unit prices are stored as
		/// given.
		/// </summary>
		[DataMember]
		public decimal Discount { get; set; }

		[DataMember]
		public string ProductCode { get; set; }

		[DataMember]
		public string ProductDescription { get; set; }

		[DataMember]
		public decimal Quantity { get; set; }

		[DataMember]
		public decimal TaxAmount { get; set; }

		[DataMember]
		public string Unit { get; set; }

		[DataMember]
		public decimal UnitSell { get; set; }

		[DataMember]
		public decimal UnitCost { get; set; }
	}
}
