/*
 * Describes a paged, date-filtered search for supplier invoice summaries, with optional filters on
 * invoice ids, invoice number, supplier, invoice date, status, payment ids and work order. The
 * nullable members can be left null, while the Guid and bool members always carry a value once
 * serialized.
 */
using System;
using System.Runtime.Serialization;
using System.Linq.Dynamic;

namespace Qualetec.DorlaBex.Service.Common.Request
{
	[DataContract] 
	public class FindSupplierInvoiceSummaryRequest : RequestBase, IPagingRequest, IDateRequest
	{
        #region constructor

        public FindSupplierInvoiceSummaryRequest()
        {
            // Exported invoices are included unless a caller switches this off. The default only
            // holds for objects built with new, because DataContractSerializer does not run
            // constructors when it deserializes.
            IncludeExported = true;
        }

        #endregion constructor
		#region IPagingRequest Members

		/// <summary>
		/// Every request in this set that implements IPagingRequest declares this same Paging
		/// property.
		/// </summary>
		[DataMember] 
		public Paging Paging { get; set; }

		#endregion

		#region public properties
        [DataMember]
        public Guid[] InvoiceIds { get; set; }
		[DataMember]
		public string InvoiceNumber { get; set; }
		[DataMember]
		public Guid SupplierId { get; set; }
        [DataMember]
        public DateTime? InvoiceDate { get; set; }
		[DataMember]
		public int? StatusId { get; set; }
        [DataMember]
        public Guid[] PaymentIds { get; set; }

        /// <summary>
        /// This is a second pair of invoice date bounds, alongside StartDate and EndDate further
        /// down; the class carries both sets.
        /// </summary>
        [DataMember]
        public DateTime? InvoiceDateTo { get; set; }
        [DataMember]
        public DateTime? InvoiceDateFrom { get; set; }
        [DataMember] 
        public int? FilterDateType { get; set; }
        [DataMember] 
        public int? DatePeriod { get; set; }
        [DataMember] 
        public DateTime? StartDate { get; set; }
        [DataMember] 
        public DateTime? EndDate { get; set; }
        [DataMember] 
        public bool IncludeExported { get; set; }
        [DataMember] 
        public Guid? WorkOrderId { get; set; }
		#endregion

	}
}
