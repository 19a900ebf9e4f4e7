/*
 * Serializable request for due invoices, filtered by customer, invoice-to party, four nullable
 * dates and a list of invoice ids.
 */
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class FindInvoiceDueRequest:RequestBase 
    {
        /// <summary>
        /// IncludeCreditNote starts true only when this constructor builds the object. A
        /// deserializer that skips constructors leaves it false unless the message sets it.
        /// </summary>
        public FindInvoiceDueRequest()
        {
            IncludeCreditNote = true;
        }

        [DataMember]
        public System.Guid CustomerId { get; set; }
        [DataMember]
        public System.Guid InvoiceTo { get; set; }
        [DataMember]
        public System.DateTime? DueFrom { get; set; }
        [DataMember]
        public System.DateTime? DueTo { get; set; }
        [DataMember]
        public System.DateTime? OverDue { get; set; }
        [DataMember]
        public System.DateTime? CurrentDue { get; set; }
        [DataMember]
        public bool IncludeCreditNote { get; set; }
        [DataMember]
        public System.Guid[] InvoiceIds { get; set; }
    }
}
