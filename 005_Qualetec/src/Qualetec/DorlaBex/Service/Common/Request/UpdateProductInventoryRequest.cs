/*
 * Request that carries an array of product inventory items, so several can be updated in one call.
 */
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Service.Common.DTO;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class UpdateProductInventoryRequest : RequestBase
    {
        [DataMember]
        public ProductInventoryItem[] Products { get; set; }
    }
}
