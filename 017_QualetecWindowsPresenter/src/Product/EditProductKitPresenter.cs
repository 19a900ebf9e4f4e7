/*
 * Loads an existing kit product and its kit items by the command's UniqueId, shows them for
 * editing and sends the kit header back as a one-element UpdateProductItem request.
 */
using System;
using System.Linq;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Observer;
using Qualetec.Observer.EventArgs;
using Qualetec.Observer.EventNotification;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.View.Product;

namespace Qualetec.Windows.Presenter.Product
{
    /// <summary>
    /// Presenter for editing a kit product. It also reloads itself whenever a component of this kit
    /// changes.
    /// </summary>
    public class EditProductKitPresenter : ProductKitPresenter
    {
        public EditProductKitPresenter(IProductKitView view, ProductCommandInfo commandInfo)
            : base(view, commandInfo)
        {
        }

        public override event ExecuteItemHandler Executed;

        /// <summary>
        /// Kept so Dispose can end this subscription.
        /// </summary>
        private SubscriptionToken _kitItemToken;

        public override void PreparePresenter()
        {
            // Subscribed before base.PreparePresenter runs, and handled on the UI thread because
            // the reload rebinds the view.
            _kitItemToken = ObserverHelper.GetEvent<RecordChangedEvent<ProductKitItem>>().Subscribe(OnKitItemChanged, ThreadOption.UIThread);
            base.PreparePresenter();
        }

        // a component added, edited or deleted changes the kit's prices on the server: the kit is loaded again
        private void OnKitItemChanged(RecordChangedEventArgs<ProductKitItem> args)
        {
            // Changes to components of other kits are ignored. Before the first load Product is
            // null, and nothing happens.
            if (Product != null && args.Records.Any(i => i.KitsetHeaderId == Product.Id))
                InitializeData();
        }

        protected override void InitializeData()
        {
            try
            {
                // A failed call or an empty result throws InvalidOperationException with the
                // service message.
                var response = Agent.ProductService.FindProductItem(new FindProductItemRequest { ProductIds = new[] { CommandInfo.UniqueId } });
                if (!response.Success || response.Products == null || response.Products.Length == 0)
                    throw new InvalidOperationException(response.Message);
                Product = response.Products[0];
                View.BeginDataBinding();
                base.InitializeData();
                InitializeProduct();
                // Components are fetched in a separate call by the kit's id; if that call fails,
                // the grid is left empty and no warning is shown.
                var kitItems = Agent.ProductService.FindProductKitItem(new FindProductKitItemRequest { KitsetHeaderId = Product.Id });
                // A fresh source on each load drops the rows from the previous load.
                var source = View.KitsetChild.CreateSource();
                if (kitItems.Success && kitItems.KitItems != null)
                    foreach (var item in kitItems.KitItems) source.Add(item);
                SetTitle();
            }
            finally
            {
                View.EndDataBinding();
            }
        }

        protected override bool Execute()
        {
            // Only the kit header is sent; the components are not part of this request.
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
            NotifyChanged(RecordState.EditData);
        }

        protected override void Dispose(bool disposing)
        {
            // Ends the subscription made in PreparePresenter.
            if (disposing)
                ObserverHelper.GetEvent<RecordChangedEvent<ProductKitItem>>().Unsubscribe(_kitItemToken);
            base.Dispose(disposing);
        }

        protected override void SetTitle()
        {
            View.Title = string.Format("Edit Kit Product -- {0}", Product == null ? "" : Product.ProductCode);
        }
    }
}
