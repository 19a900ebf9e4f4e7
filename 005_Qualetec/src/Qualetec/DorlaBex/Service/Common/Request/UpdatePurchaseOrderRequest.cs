/*
 * Request that carries a single PurchaseOrder to update, in addition to the RequestBase fields.
 */
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Service.Common.DTO;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class UpdatePurchaseOrderRequest : RequestBase
    {
        [DataMember]
        public PurchaseOrder PurchaseOrder { get; set; }
    }
}
