/*
 * Request that names, by Guid, the purchase order to be voided.
 */
using System;
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class VoidPurchaseOrderRequest : RequestBase
    {
        [DataMember]
        public Guid PurchaseOrderId { get; set; }
    }
}
