/*
 * Serializable request that carries only an array of payment ids.
 */
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class FindPayedInvoiceRequest:RequestBase 
    {
        [DataMember]
        public System.Guid[] PaymentIds { get; set;}
    }
}
