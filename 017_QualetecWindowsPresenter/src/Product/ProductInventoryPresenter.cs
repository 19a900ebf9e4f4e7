/*
 * Copies the stock-specific order levels into the product being saved, on top of the fields that
 * ProductPresenter already copies. The derived presenters still decide how the product is loaded
 * and sent to the server.
 */
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.View.Product;

namespace Qualetec.Windows.Presenter.Product
{
    public abstract class ProductInventoryPresenter : ProductPresenter
    {
        protected ProductInventoryPresenter(IProductView view, ProductCommandInfo commandInfo) : base(view, commandInfo)
        {
        }

        // the stock tab's order levels are the form's to change; its quantities stay the server's
        protected override void ProcessDataTobeSaved()
        {
            // The base copy runs first, so the two order levels set below are written last and
            // take their values from the inventory control.
            base.ProcessDataTobeSaved();
            var inventory = View as IProductInventory;
            var item = Product as ProductInventoryItem;
            // If the view is not an IProductInventory, has no inventory control, or the product is
            // not a ProductInventoryItem, the order levels are left as they were loaded.
            if (inventory != null && inventory.InventoryControl != null && item != null)
            {
                item.MinimumOrder = inventory.InventoryControl.MinimumOrder;
                item.MinimumReOrder = inventory.InventoryControl.MinimumReOrder;
            }
        }
    }
}
