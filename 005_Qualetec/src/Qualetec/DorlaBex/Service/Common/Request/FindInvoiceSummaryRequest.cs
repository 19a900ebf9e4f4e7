/*
 * Paged, date-filterable search request for invoice summaries, serialized as a DataContract. A
 * caller narrows it by ids, invoice number, customer, invoice-to party, plate, status, category,
 * payments, vehicle, names, work order and two date ranges. It implements both IPagingRequest and
 * IDateRequest.
 */
using System.Runtime.Serialization;
using System.Linq.Dynamic;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class FindInvoiceSummaryRequest : RequestBase, IPagingRequest, IDateRequest
    {
        /// <summary>
        /// All four include flags start true here, so each stays on unless a caller sets it false.
        /// A deserializer that skips constructors leaves any flag missing from the message false.
        /// </summary>
        public FindInvoiceSummaryRequest()
        {
            IncludeCreditNote = true;
            IncludeVoid = true;
            IncludeExported = true;
            IncludeCashSales = true;

        }
        [DataMember]
        public Paging Paging { get; set; }
        [DataMember]
        public System.Guid[] InvoiceIds { get; set; }
        [DataMember]
        public string InvoiceNumber { get; set; }
        [DataMember]
        public System.Guid CustomerId { get; set; }
        [DataMember]
        public System.Guid InvoiceTo { get; set; }
        [DataMember]
        public string PlateNumber { get; set; }
        [DataMember]
        public int? InvoiceStatus { get; set; }
        [DataMember]
        public int? InvoiceCategory { get; set; }
        [DataMember]
        public System.Guid[] PaymentIds { get; set; }
        /// <summary>
        /// FilterDateType, DatePeriod, StartDate and EndDate are the same four nullable date
        /// members that the other IDateRequest implementers declare.
        /// </summary>
        [DataMember]
        public int? FilterDateType { get; set; }
        [DataMember]
        public int? DatePeriod { get; set; }
        [DataMember]
        public System.DateTime? StartDate { get; set; }
        [DataMember]
        public System.DateTime? EndDate { get; set; }
        /// <summary>
        /// InvoiceDateFrom and InvoiceDateTo form a second date range, separate from StartDate and
        /// EndDate.
        /// </summary>
        [DataMember]
        public System.DateTime? InvoiceDateFrom { get; set; }
        [DataMember]
        public System.DateTime? InvoiceDateTo { get; set; }
        [DataMember]
        public System.Guid VehicleId { get; set; }
        [DataMember]
        public bool IncludeCreditNote { get; set; }
        [DataMember]
        public bool IncludeVoid { get; set; }
        [DataMember]
        public bool IncludeExported { get; set; }
        [DataMember]
        public bool IncludeCashSales { get; set; }
        [DataMember]
        public string CustomerName { get; set; }
        [DataMember]
        public string InvoiceToName { get; set; }
        /// <summary>
        /// WorkOrderId is the only nullable Guid here. CustomerId, InvoiceTo and VehicleId always
        /// hold a value.
        /// </summary>
        [DataMember]
        public System.Guid? WorkOrderId { get; set; }
    }
}
