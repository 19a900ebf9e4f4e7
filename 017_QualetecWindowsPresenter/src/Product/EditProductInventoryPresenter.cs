/*
 * Loads an existing stock product (with its quantities) by the command's UniqueId, shows it for
 * editing and sends it back as a one-element UpdateProductInventory request. The stock control's
 * Adjust button opens the stock adjustment for this product; once that is saved the product is reloaded.
 */
using System;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Observer;
using Qualetec.Windows.Args;
using Qualetec.Windows.Common;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Common.Commands;
using Qualetec.Windows.Manager.Contracts;
using Qualetec.Windows.View.Product;

namespace Qualetec.Windows.Presenter.Product
{
    /// <summary>
    /// Presenter for editing a stock product. Besides the edit itself, it opens stock adjustments
    /// and reloads the product after one is saved.
    /// </summary>
    public class EditProductInventoryPresenter : ProductInventoryPresenter
    {
        /// <summary>
        /// Holds the latest adjustment command so Dispose can detach OnInventoryAdjusted from it.
        /// </summary>
        private AdjustInventoryCommand adjustCommand;

        public EditProductInventoryPresenter(IProductView view, ProductCommandInfo commandInfo)
            : base(view, commandInfo)
        {
        }

        public override event ExecuteItemHandler Executed;

        protected override void InitializeData()
        {
            try
            {
                // ProductId and ProductIds both name the same product. A failed call or an empty
                // result throws InvalidOperationException with the service message.
                var response = Agent.ProductService.FindProductInventory(new FindProductInventoryRequest { ProductId = CommandInfo.UniqueId, ProductIds = new[] { CommandInfo.UniqueId } });
                if (!response.Success || response.Products == null || response.Products.Length == 0)
                    throw new InvalidOperationException(response.Message);
                Product = response.Products[0];
                View.BeginDataBinding();
                base.InitializeData();
                InitializeProduct();
                var inventory = View as IProductInventory;
                if (inventory != null && inventory.InventoryControl != null)
                {
                    // The cast expects FindProductInventory to return ProductInventoryItem
                    // objects, which the stock control binds to.
                    Utilities.DataBind((ProductInventoryItem)Product, inventory.InventoryControl);
                    // Removing the handler before adding it keeps a single handler attached when
                    // InitializeData runs again after an adjustment.
                    inventory.InventoryControl.AdjustInventory -= OnAdjustInventory;
                    inventory.InventoryControl.AdjustInventory += OnAdjustInventory;
                }
                SetTitle();
            }
            finally
            {
                // EndDataBinding runs in finally, also when the load throws before or after
                // BeginDataBinding.
                View.EndDataBinding();
            }
        }

        void OnAdjustInventory(object sender, EventArgs e)
        {
            // Each click builds a new command for this product's id, typed as an inventory
            // product.
            adjustCommand = new AdjustInventoryCommand(new ProductCommandInfo
            {
                UniqueId = Product.Id,
                ProductType = TordeMex.ProductType.Inventory
            });
            adjustCommand.Executed += OnInventoryAdjusted;
            ApplicationManager.Manager<IAdjustInventoryManager>().Execute(adjustCommand);
        }

        // the saved adjustment changed the quantities: the form reloads the product, so it shows them and saves them back
        void OnInventoryAdjusted(object sender, CommandExecuteEventArgs e)
        {
            // Product is replaced by the server copy, so edits not yet saved on the form are
            // overwritten by the reload.
            InitializeData();
        }

        protected override void Dispose(bool disposing)
        {
            var inventory = View as IProductInventory;
            if (disposing && inventory != null && inventory.InventoryControl != null)
                inventory.InventoryControl.AdjustInventory -= OnAdjustInventory;
            if (disposing && adjustCommand != null)
                adjustCommand.Executed -= OnInventoryAdjusted;
            base.Dispose(disposing);
        }

        protected override bool Execute()
        {
            // Only this product is sent, cast to ProductInventoryItem so its stock fields go with
            // it.
            var response = Agent.ProductService.UpdateProductInventory(new UpdateProductInventoryRequest { Products = new[] { (ProductInventoryItem)Product } });
            if (!response.Success)
            {
                ApplicationManager.MessageShowWarning(response.Message, "Unable to edit product");
            }
            return response.Success;
        }

        protected override void OnSaved()
        {
            SetTitle();
            if (Executed != null)
            {
                Executed(Product.Id);
            }
            // Reported as EditData after Executed has passed the product's id to its listeners.
            NotifyChanged(RecordState.EditData);
        }

        protected override void SetTitle()
        {
            // Before a product is loaded, the product-code part of the title is empty.
            View.Title = string.Format("Edit {0} Product -- {1}", GetProductType(), Product == null ? "" : Product.ProductCode);
        }
    }
}
