/*
 * Serializable request that names one quote by its Guid id.
 */
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
   public  class FindQuoteRequest:RequestBase 
    {
        [DataMember]
        public System.Guid QuoteId { get; set; }
    }
}
