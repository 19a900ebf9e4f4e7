/*
 * Serializable request that pairs a list of invoice ids with a single payment id.
 */
using System.Runtime.Serialization;
namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class FindReceivedInvoicePaymentRequest:RequestBase 
    {
        [DataMember]
        public System.Guid[] InvoiceIds { get; set; }
        [DataMember]
        public System.Guid PaymentId { get; set; }
    }
}
