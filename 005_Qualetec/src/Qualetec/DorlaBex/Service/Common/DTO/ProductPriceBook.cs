/*
 * Holds one supplier's price for a product: the product code, description, unit cost, unit sell
 * price and unit text. The factory gives new entries their Id.
 */
using System;
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Service.Common.DTO
{
    [DataContract]
    public class ProductPriceBook : DataTransferObject, IProductPriceBook
    {
        [DataMember]
        public string ProductCode { get; set; }
        [DataMember]
        public string ProductDescription { get; set; }
        [DataMember]
        public decimal UnitCost { get; set; }
        [DataMember]
        public decimal UnitSell { get; set; }
        [DataMember]
        public string UnitDescription { get; set; }
        [DataMember]
        public Guid SupplierId { get; set; }

        /// <summary>
        /// Sets only a new Guid Id. SupplierId stays Guid.Empty and both prices stay zero until the
        /// caller fills them.
        /// </summary>
        public static ProductPriceBook CreateNew()
        {
            return new ProductPriceBook()
            {
                Id = Guid.NewGuid()
            };
        }
    }
}
