/*
 * Represents one component line of a kit by extending ProductItem with the component's product id,
 * the owning kit header id and a quantity. Only KitsetHeaderId carries a validation attribute
 * (GuidRequired), so ProductItemId and Quantity go through annotation validation unchecked.
 */
using System;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Model;
using Qualetec.Validation;

namespace Qualetec.DorlaBex.Domain.DomainObjects
{
    [Serializable]
    public class ProductKitItem : ProductItem, IProductKitItem
    {
        private Guid _productItemId;
        private decimal _quantity;
        private Guid _kitsetHeaderId;

        public Guid ProductItemId
        {
            get { return _productItemId; }
            set { _productItemId = value; }
        }

        [GuidRequired(AllowEmptyStrings=false)]
        public Guid KitsetHeaderId
        {
            get { return _kitsetHeaderId; }
            set { _kitsetHeaderId = value; }
        }

        public decimal Quantity
        {
            get { return _quantity; }
            set { _quantity = value; }
        }
        
    }
}
