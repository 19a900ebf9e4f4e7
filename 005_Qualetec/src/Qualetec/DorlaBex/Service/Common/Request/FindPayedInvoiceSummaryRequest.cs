/*
 * Serializable request that carries an array of payment ids, the same single member as
 * FindPayedInvoiceRequest.
 */
using System.Runtime.Serialization;


namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class FindPayedInvoiceSummaryRequest: RequestBase  
    {
        [DataMember]
        public System.Guid[] PaymentIds { get; set; }
    }
}
