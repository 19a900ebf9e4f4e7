/*
 * Price-book row for lists. It adds the supplier's name and the product category to the
 * ProductPriceBook fields.
 */
using System;
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.DTO
{
    [DataContract]
    public class ProductPriceBookSummary : DataTransferObject
    {
        [DataMember]
        public Guid SupplierId { get; set; }
        [DataMember]
        public string SupplierName { get; set; }
        [DataMember]
        public string ProductCode { get; set; }
        [DataMember]
        public string ProductDescription { get; set; }
        [DataMember]
        public string UnitDescription { get; set; }
        [DataMember]
        public decimal UnitCost { get; set; }
        [DataMember]
        public decimal UnitSell { get; set; }
        [DataMember]
        public string Category { get; set; }
        /// <summary>
        /// Nullable, so a product with no category can carry null here; Category then holds
        /// whatever text the query supplied.
        /// </summary>
        [DataMember]
        public Guid? CategoryId { get; set; }
    }
}
