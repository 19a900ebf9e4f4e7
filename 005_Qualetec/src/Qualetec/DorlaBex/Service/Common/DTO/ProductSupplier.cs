namespace Qualetec.DorlaBex.Service.Common.DTO
{
    using System;
    using global::System.Runtime.Serialization;
    using Qualetec.DorlaBex.Model;

    [DataContract]
    public class ProductSupplier : DataTransferObject, IProductSupplier
    {

        private Guid _productId;
        private Guid _supplieId;
        private decimal _cost;

        /// <summary>
        /// Gets/sets the product id.
        /// </summary>
        public Guid ProductId 
        {
            get { return _productId; }
            set
            {
                if (_productId != value)
                {
                    _productId = value;
                    NotifyPropertyChanged("ProductId");
                }
            }
        }

        /// <summary>
        /// Gets/sets the supplier id.
        /// </summary>
        public Guid SupplierId 
        {
            get { return _supplieId; }
            set
            {
                if (_supplieId != value)
                {
                    _supplieId = value;
                    NotifyPropertyChanged("SupplierId");
                }
            }
        }

        /// <summary>
        /// Gets/sets the cost of the item from the supplier.
        /// </summary>
        public decimal Cost 
        {
            get { return _cost; }
            set
            {
                if (_cost != value)
                {
                    _cost = value;
                    NotifyPropertyChanged("Cost");
                }
            }
        }

        /// <summary>
        /// Create a new ProductSupplier entry.
        /// </summary>
        /// <param name="productId">The id of the product to relate this item to.</param>
        /// <param name="supplierId">The id of the supplier account.</param>
        /// <param name="cost">The cost of the item from the supplier.</param>
        /// <returns>An instance of the ProductSupplier data transfer object.</returns>
        public static ProductSupplier CreateNew(Guid productId, Guid supplierId, decimal cost)
        {
            return new ProductSupplier() { Id = Guid.NewGuid(), ProductId = productId, SupplierId = supplierId, Cost = cost };
        }
    }
}
