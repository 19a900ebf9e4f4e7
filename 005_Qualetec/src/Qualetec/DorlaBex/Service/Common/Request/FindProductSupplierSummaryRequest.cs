/*
 * Serializable request that carries one product Guid, the same single member as
 * FindProductSupplierRequest.
 */
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class FindProductSupplierSummaryRequest: RequestBase 
    {
        [DataMember]
        public System.Guid ProductId { get; set; }
    }
}
