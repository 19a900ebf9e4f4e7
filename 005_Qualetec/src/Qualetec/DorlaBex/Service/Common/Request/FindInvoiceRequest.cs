/*
 * Serializable request that names invoices by a single invoice id, by a list of invoice ids, or by
 * a list of payment ids.
 */
using System.Runtime.Serialization;


namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class FindInvoiceRequest : RequestBase  
    {
        [DataMember]
        public System.Guid InvoiceId { get; set; }
        [DataMember]
        public System.Guid[] InvoiceIds { get; set; }
        [DataMember]
        public System.Guid[] PaymentIds { get; set; }
    }
}
