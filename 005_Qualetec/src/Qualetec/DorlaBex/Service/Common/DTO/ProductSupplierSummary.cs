/*
 * Serializable row that pairs a product and a supplier as text with a cost. It uses plain
 * auto-properties, with no change notification and no factory.
 */
namespace Qualetec.DorlaBex.Service.Common.DTO
{
    using global::System.Runtime.Serialization;

     [DataContract]
    public class ProductSupplierSummary: DataTransferObject
    {
        [DataMember]
        public string Product { get; set; }

        [DataMember]
        public string Supplier { get; set; }

        [DataMember]
        public decimal Cost { get; set; }
    }
}
