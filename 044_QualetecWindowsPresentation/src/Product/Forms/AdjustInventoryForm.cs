/*
 * Adjust stock quantities.
 */
using Qualetec.Windows.Common.Attributes;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.Presentation.Product.Controls;
using Qualetec.Windows.View.Product;

namespace Qualetec.Windows.Presentation.Product.Forms
{
    /// <summary>
    /// The attribute names InventoryAdjustmentFormBuilder, whose CreateForm creates this form.
    /// </summary>
    [AutoFormSettings(Title = "Stock", FormBuilder = typeof(InventoryAdjustmentFormBuilder))]
    public class AdjustInventoryForm : ModeForm, IAdjustInventoryView
    {
        private readonly AdjustInventoryControl _adjust;

        public AdjustInventoryForm()
        {
            _adjust = Part("Adjust stock", new AdjustInventoryControl());
            // Every value change in the adjustment grid calls the inherited Update with true.
            _adjust.InventoryGrid.ValueChanged += (s, e) => Update(true);
        }

        public IAdjustInventoryControl AdjustmentInventory { get { return _adjust; } }
    }
}
