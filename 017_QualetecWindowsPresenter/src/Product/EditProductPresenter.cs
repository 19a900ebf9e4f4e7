/*
 * Loads an existing non-stock product by the command's UniqueId, shows it for editing and sends it
 * back as a one-element UpdateProductItem request. Failure shows a warning and returns false.
 */
using System;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Observer;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.View.Product;

namespace Qualetec.Windows.Presenter.Product
{
    /// <summary>
    /// Presenter for editing a non-stock product. GetProduct is virtual, so a subclass can load the
    /// product another way.
    /// </summary>
    public class EditProductPresenter : ProductPresenter
    {
        public EditProductPresenter(IProductView view, ProductCommandInfo commandInfo)
            : base(view, commandInfo)
        {
        }

        public override event ExecuteItemHandler Executed;

        protected override void InitializeData()
        {
            try
            {
                // If GetProduct throws, nothing is bound, but the finally block still calls
                // EndDataBinding.
                Product = GetProduct();
                View.BeginDataBinding();
                base.InitializeData();
                InitializeProduct();
                SetTitle();
            }
            finally
            {
                View.EndDataBinding();
            }
        }

        /// <summary>
        /// Loads the one product named by CommandInfo.UniqueId. A failed call or an empty result
        /// throws InvalidOperationException carrying the service message.
        /// </summary>
        protected virtual ProductItem GetProduct()
        {
            var response = Agent.ProductService.FindProductItem(new FindProductItemRequest { ProductIds = new[] { CommandInfo.UniqueId } });
            if (!response.Success || response.Products == null || response.Products.Length == 0)
                throw new InvalidOperationException(response.Message);
            return response.Products[0];
        }

        protected override bool Execute()
        {
            // Sends only this product, as a one-element array.
            var response = Agent.ProductService.UpdateProductItem(new UpdateProductItemRequest { Products = new[] { Product } });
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
