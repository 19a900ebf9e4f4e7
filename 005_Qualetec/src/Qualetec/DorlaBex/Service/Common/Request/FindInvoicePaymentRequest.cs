/*
 * Serializable request that pairs one payment id with one invoice id. Both are non-nullable Guids,
 * so each always carries a value.
 */
using System.Runtime.Serialization;
namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class FindInvoicePaymentRequest:RequestBase 
    {
        [DataMember]
        public System.Guid PaymentId { get; set; }
        [DataMember]
        public System.Guid InvoiceId { get; set; }
    }
}
