/*
 * Carries one part line of an order and implements IPartsTraderOrderPart, linking to its order
 * through the Guid OrderId.
 */
using System;
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Service.Common.DTO
{
	[DataContract]
	public class PartsTraderOrderPart : DataTransferObject, IPartsTraderOrderPart
	{
		[DataMember]
		public string PartIdentifier { get; set; }

		[DataMember]
		public Guid OrderId { get; set; }

		[DataMember]
		public int Quantity { get; set; }

		[DataMember]
		public string PartDescription { get; set; }

		/// <summary>
		/// TotalCost is stored, not computed, so nothing here keeps it equal to Quantity times
		/// UnitPrice; GST is likewise set separately.
		/// </summary>
		[DataMember]
		public decimal UnitPrice { get; set; }

		[DataMember]
		public decimal TotalCost { get; set; }

		[DataMember]
		public decimal GST { get; set; }

		[DataMember]
		public string Comment { get; set; }

		[DataMember]
		public string SupplierCode { get; set; }

		[DataMember]
		public string PartCondition { get; set; }
	}
}
