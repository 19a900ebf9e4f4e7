/*
 * Extends the serializable product record with stock quantities. Each quantity setter compares the
 * new value with the stored one. Only on a difference does it store the value and pass the
 * property name to the inherited NotifyPropertyChanged. The quantities are independent fields:
 * nothing here derives QtyAvailable from QoH, QtyAllocated or QtyOnOrder, so setting one leaves
 * the others unchanged.
 */
namespace Qualetec.DorlaBex.Service.Common.DTO
{
    using global::System.Runtime.Serialization;
    using global::Qualetec.DorlaBex.Model;

    /// <summary>
    /// Calling CreateNew through this type binds to the inherited static ProductItem.CreateNew,
    /// which returns a plain ProductItem, not a ProductInventoryItem.
    /// </summary>
    [DataContract]
    public class ProductInventoryItem : ProductItem, IProductInventoryItem
    {
        private decimal _qoh;
        private decimal _qtyAllocated;
        private decimal _qtyAvailable;
        private decimal _minOrder;
        private decimal _minReOrder;
        private decimal _qtyOnOrder;

        [DataMember]
        public decimal QoH
        {
            get { return _qoh; }
            set
            {
                // Decimal equality ignores scale. Setting 5.00 over a stored 5.0 therefore counts
                // as no change: the field keeps 5.0 and nothing is passed to
                // NotifyPropertyChanged.
                if (_qoh != value)
                {
                    _qoh = value;
                    NotifyPropertyChanged("QoH");
                }
            }
        }

        [DataMember]
        public decimal QtyAllocated
        {
            get { return _qtyAllocated; }
            set
            {
                if (_qtyAllocated != value)
                {
                    _qtyAllocated = value;
                    NotifyPropertyChanged("QtyAllocated");
                }
            }
        }

        [DataMember]
        public decimal QtyOnOrder
        {
            get { return _qtyOnOrder; }
            set
            {
                if (_qtyOnOrder != value)
                {
                    _qtyOnOrder = value;
                    NotifyPropertyChanged("QtyOnOrder");
                }
            }
        }

        [DataMember]
        public decimal QtyAvailable
        {
            get { return _qtyAvailable; }
            set
            {
                if (_qtyAvailable != value)
                {
                    _qtyAvailable = value;
                    NotifyPropertyChanged("QtyAvailable");
                }
            }
        }

        [DataMember]
        public decimal MinimumOrder
        {
            get { return _minOrder; }
            set
            {
                if (_minOrder != value)
                {
                    _minOrder = value;
                    NotifyPropertyChanged("MinimumOrder");
                }
            }
        }

        [DataMember]
        public decimal MinimumReOrder
        {
            get { return _minReOrder; }
            set
            {
                if (_minReOrder != value)
                {
                    _minReOrder = value;
                    NotifyPropertyChanged("MinimumReOrder");
                }
            }
        }
    }
}
