/*
 * Request that carries an array of product kit items, so several can be updated in one call.
 */
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Service.Common.DTO;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class UpdateProductKitsetItemRequest : RequestBase
    {
        [DataMember]
        public ProductKitItem[] KitItems { get; set; }
    }
}
