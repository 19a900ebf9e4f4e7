/*
 * Serializable request that names a purchase order by its id, by a work order id or by its order
 * number text.
 */
using System.Runtime.Serialization;
using System.Linq.Dynamic;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
   public  class FindPurchaseOrderRequest:RequestBase 
    {
        [DataMember]
        public System.Guid PurchaseOrderId { get; set; }
        [DataMember]
        public System.Guid WorkOrderId { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
    }
}
