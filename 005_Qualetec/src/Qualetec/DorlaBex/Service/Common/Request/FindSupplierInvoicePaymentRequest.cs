/*
 * Serializable request that names supplier invoice payments by a single payment Guid.
 */
using System.Runtime.Serialization;
namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class FindSupplierInvoicePaymentRequest:RequestBase 
    {
        [DataMember]
        public System.Guid PaymentId { get; set; }
    }
}
