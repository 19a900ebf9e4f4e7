/*
 * Paged serializable request that names quotes by a list of ids, a quote number or description
 * text, with a Paging member that meets IPagingRequest.
 */
using System.Runtime.Serialization;
using System.Linq.Dynamic;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class FindQuoteTemplateRequest : RequestBase,IPagingRequest
    {
        [DataMember]
        public System.Guid[] QuoteIds { get; set; }
        [DataMember]
        public string QuoteNumber { get; set; }
        [DataMember]
        public string QuoteDescription { get; set; }
        [DataMember]
        public Paging Paging 
        {
            get ; set ;
        }
    }
}
