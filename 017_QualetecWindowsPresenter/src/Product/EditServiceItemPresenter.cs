/*
 * Loads an existing service item by the command's UniqueId, shows it for editing and sends it back
 * as a one-element UpdateProductItem request.
 */
using System;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Observer;
using Qualetec.Windows.Commands;
using Qualetec.Windows.Common.CommandInfos;

namespace Qualetec.Windows.Presenter.Product
{
    public class EditServiceItemPresenter : ServiceItemPresenter
    {
        public EditServiceItemPresenter(Command command, ProductCommandInfo commandInfo)
            : base(command, commandInfo)
        {
        }

        /// <summary>
        /// Raised from OnSaved with the saved product's Id, and only when a handler is attached.
        /// </summary>
        public override event ExecuteItemHandler Executed;

        protected override void InitializeData()
        {
            try
            {
                // Asks for exactly one product, the command's UniqueId.
                var response = Agent.ProductService.FindProductItem(new FindProductItemRequest { ProductIds = new[] { CommandInfo.UniqueId } });
                // A failed call, a null list or an empty list throws with the server's message.
                // Product is then left unset, and the finally block still runs.
                if (!response.Success || response.Products == null || response.Products.Length == 0)
                    throw new InvalidOperationException(response.Message);
                Product = response.Products[0];
                // Binding is bracketed so the base initialisation, the product binding and the
                // title are applied as one batch. The finally block ends the batch even if one of
                // them throws.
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

        protected override bool Execute()
        {
            // Sends the edited product as a one-element update.
            var response = Agent.ProductService.UpdateProductItem(new UpdateProductItemRequest { Products = new[] { Product } });
            if (!response.Success)
            {
                ApplicationManager.MessageShowWarning(response.Message, "Unable to edit service item");
            }
            // The result tells the base whether the save worked; on failure the user has already
            // seen the warning.
            return response.Success;
        }

        protected override void OnSaved()
        {
            // The title is refreshed first because the product code may have been changed by the
            // edit. Listeners then get the Id, and a ProductItem EditData change is published.
            SetTitle();
            if (Executed != null)
            {
                Executed(Product.Id);
            }
            NotifyChanged(RecordState.EditData);
        }

        protected override void SetTitle()
        {
            // Before a product is loaded the title ends in an empty code: "Edit Service Item -- ".
            View.Title = string.Format("Edit Service Item -- {0}", Product == null ? "" : Product.ProductCode);
        }
    }
}
