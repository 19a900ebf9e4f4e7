/*
 * Carries an array of order ids, each to be saved as a purchase order.
 */
using System;
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class SaveAsQualetecPurchaseOrderRequest : RequestBase
    {
        [DataMember]
        public Guid[] PartsTraderOrderIds { get; set; }
    }
}
