/*
 * The stock quantities of a stock product; the button raises AdjustInventory.
 */
using System;
using System.Windows.Forms;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.Product;

namespace Qualetec.Windows.Presentation.Product.Controls
{
    public class ProductInventoryControl : FieldControl, IProductInventoryControl
    {
        private readonly NumericUpDown _qoh, _allocated, _onOrder, _available, _minimumOrder, _minimumReOrder;
        private readonly Button _adjust;

        public ProductInventoryControl()
        {
            _qoh = Number("Qty on hand");
            _allocated = Number("Qty allocated");
            _onOrder = Number("Qty on order");
            _available = Number("Qty available");
            _minimumOrder = Number("Minimum order");
            _minimumReOrder = Number("Minimum reorder");
            // The chained assignment disables all four stock quantities, so they are display only.
            // Only the minimum order and minimum reorder fields stay editable.
            _qoh.Enabled = _allocated.Enabled = _onOrder.Enabled = _available.Enabled = false;
            // The empty label places the button in the field layout without a caption. The "&"
            // makes Alt+A its access key.
            _adjust = Field("", new Button { Text = "&Adjust stock" });
            // Raises AdjustInventory with this control as the sender and the click's EventArgs,
            // only when a handler is attached.
            _adjust.Click += (s, e) => { if (AdjustInventory != null) AdjustInventory(this, e); };
        }

        public event EventHandler AdjustInventory;

        /// <summary>
        /// Each quantity setter throws if the value lies outside that NumericUpDown's
        /// Minimum–Maximum range.
        /// </summary>
        public decimal QoH { get { return _qoh.Value; } set { _qoh.Value = value; } }
        public decimal QtyAllocated { get { return _allocated.Value; } set { _allocated.Value = value; } }
        public decimal QtyOnOrder { get { return _onOrder.Value; } set { _onOrder.Value = value; } }
        public decimal QtyAvailable { get { return _available.Value; } set { _available.Value = value; } }
        public decimal MinimumOrder { get { return _minimumOrder.Value; } set { _minimumOrder.Value = value; } }
        public decimal MinimumReOrder { get { return _minimumReOrder.Value; } set { _minimumReOrder.Value = value; } }
        /// <summary>
        /// Write-only switch for the button. When it is false the button is disabled, so
        /// AdjustInventory cannot be raised from it.
        /// </summary>
        public bool AllowAdjustInventory { set { _adjust.Enabled = value; } }
    }
}
