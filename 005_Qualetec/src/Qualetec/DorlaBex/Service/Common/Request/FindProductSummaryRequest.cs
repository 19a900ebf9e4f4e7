/*
 * Paged serializable search request for product summaries. It narrows by product ids, supplier
 * item number, code, description, supplier, product type ids and an optional category.
 */
using System.Runtime.Serialization;
using System.Linq.Dynamic;
namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class FindProductSummaryRequest :RequestBase ,IPagingRequest
    {
        [DataMember]
        public System.Guid[] ProductIds { get; set; }
        [DataMember]
        public string SupplierItemNumber { get; set; }
        [DataMember]
        public string ProductCode { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string Supplier { get; set; }
        /// <summary>
        /// ProductTypeIds holds integer type codes, unlike ProductIds, which holds Guids.
        /// CategoryId is nullable, so a caller can leave it out.
        /// </summary>
        [DataMember]
        public int[] ProductTypeIds { get; set; }
        [DataMember]
        public System.Guid? CategoryId { get; set; }
         [DataMember]
        public Paging Paging 
        {
            get ; set ;
        }
    }
}
