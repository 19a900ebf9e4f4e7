/*
 * Kit component record: a full ProductItem contract plus ProductItemId, KitsetHeaderId and
 * Quantity. Unlike the inherited setters, Quantity's setter stores the value without comparison or
 * notification.
 */
namespace Qualetec.DorlaBex.Service.Common.DTO
{
    using System;
    using global::System.Runtime.Serialization;
    using global::Qualetec.DorlaBex.Model;

    [DataContract]
    public class ProductKitItem : ProductItem, IProductKitItem
    {
        private decimal _quantity;

        [DataMember]
        public Guid ProductItemId { get; set; }

        [DataMember]
        public Guid KitsetHeaderId { get; set; }

        [DataMember]
        public decimal Quantity
        {
            get { return _quantity; }
            set { _quantity = value; }
        }
    }
}
