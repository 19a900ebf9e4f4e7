using System;
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.DTO
{
    /// <summary>
    /// The new quantity on hand counted for the product inventory item Id.
    /// </summary>
    [DataContract]
    public class StockAdjustment
    {
        [DataMember]
        public Guid Id { get; set; }
        [DataMember]
        public decimal NewQuantity { get; set; }
    }
}
