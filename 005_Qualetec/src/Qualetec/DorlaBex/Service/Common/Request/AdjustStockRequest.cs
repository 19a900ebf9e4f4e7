/*
 * Carries a batch of stock adjustments together with one free-text remark that is shared by the
 * whole batch.
 */
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Service.Common.DTO;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class AdjustStockRequest : RequestBase
    {
        [DataMember]
        public StockAdjustment[] StockAdjustments { get; set; }

        [DataMember]
        public string Remark { get; set; }
    }
}
