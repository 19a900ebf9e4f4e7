/*
 * Carries an array of product kit items to add as kitset entries in one request.
 */
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Service.Common.DTO;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class AddProductKitsetItemRequest : RequestBase 
    {
        [DataMember]
        public ProductKitItem []KitItems { get; set; }
    }
}
