/*
 * Paged request that narrows products by an optional category id and by code, description and
 * supplier text, with Paging for IPagingRequest. CategoryId is null when no category is given.
 */
using System.Runtime.Serialization;
using System.Linq.Dynamic;


namespace Qualetec.DorlaBex.Service.Common.Request
{
    public class FindProductPriceBookSummaryRequest :RequestBase ,IPagingRequest
    {
        [DataMember]
        public System.Guid? CategoryId { get; set; }
        [DataMember]
        public string ProductCode { get; set; }
        [DataMember]
        public string ProductDescription { get; set; }
        [DataMember]
        public string Supplier { get; set; }
        [DataMember]
        public Paging Paging 
        {
            get ; set ;
        }
    }
}
