/*
 * Holds the figures of one GST return for the period from Start to End as plain auto-properties,
 * so assigning them raises no change notification.
 */
using System;
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.DTO
{
	[DataContract]
	public class GstReturn : DataTransferObject
	{
		/// <summary>
		/// No code here derives the totals or TotalDifference from the other amounts; each is
		/// stored exactly as the sender set it.
		/// </summary>
		[DataMember]
		public decimal TotalSalesAndIncome { get; set; }

		[DataMember]
		public decimal ZeroRatedSupplies { get; set; }

		[DataMember]
		public decimal NetGstSalesAndIncome { get; set; }

		[DataMember]
		public decimal TotalGstCollectedOnSalesAndIncome { get; set; }

		[DataMember]
		public decimal DebitAdjustment { get; set; }

		[DataMember]
		public decimal TotalGstCollected { get; set; }

		[DataMember]
		public decimal TotalPurchaseAndExpenses { get; set; }

		[DataMember]
		public decimal TotalGstCreditOnPurchaseAndExpenses { get; set; }

		[DataMember]
		public decimal CreditAdjustment { get; set; }

		[DataMember]
		public decimal TotalGstCredit { get; set; }

		[DataMember]
		public decimal TotalDifference { get; set; }

		[DataMember]
		public DateTime Start { get; set; }

		[DataMember]
		public DateTime End { get; set; }
	}
}
