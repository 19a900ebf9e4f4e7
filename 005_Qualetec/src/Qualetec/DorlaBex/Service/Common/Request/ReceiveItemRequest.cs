/*
 * Carries a purchase order id and the array of items being received against it.
 */
using System;
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Service.Common.DTO;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract] 
    public class ReceiveItemRequest:RequestBase
    {
        [DataMember]
        public Guid PurchaseOrderId { get; set; }

        [DataMember]
        public ReceiveItem[] ReceiveItems { get; set; }
    }
}
