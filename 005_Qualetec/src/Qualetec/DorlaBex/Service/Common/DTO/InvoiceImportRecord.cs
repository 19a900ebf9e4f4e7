/*
 * Carries one imported invoice and its line items; not deriving from DataTransferObject, it has no
 * inherited Id or change notification.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.DTO
{
	[DataContract]
	public class InvoiceImportRecord
	{
		/// <summary>
		/// The constructor gives LineItems an empty list, but DataContractSerializer does not run
		/// constructors, so a deserialized record's LineItems comes only from the data.
		/// </summary>
		public InvoiceImportRecord ()
		{
			LineItems = new List<LineItemImportRecord>();
		}

		[DataMember]
		public string CustomerName { get; set; }

		[DataMember]
		public string InvoiceTo { get; set; }

		[DataMember]
		public string InvoiceNumber { get; set; }

		[DataMember]
		public DateTime InvoiceDate { get; set; }

		[DataMember]
		public decimal TotalExcGst { get; set; }

		[DataMember]
		public decimal GstAmount { get; set; }

		[DataMember]
		public decimal TotalIncGst { get; set; }

		[DataMember]
		public DateTime? DatePaid { get; set; }

		[DataMember]
		public int LineNo { get; set; }

		[DataMember]
		public List<LineItemImportRecord> LineItems { get; set; }
	}
}
