/*
 * Shared base for the product edit presenters, plus a small helper. Data moves between Product and
 * the view's product control with Utilities.DataBind for display and Utilities.DataUpdate for
 * saving. Saves are announced as RecordChanged events for ProductItem.
 */
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Observer;
using Qualetec.Observer.EventArgs;
using Qualetec.Observer.EventNotification;
using Qualetec.Windows.Common;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.View.Product;

namespace Qualetec.Windows.Presenter.Product
{
    public abstract class ProductPresenter : ModePresenter<IProductView>
    {
        /// <summary>
        /// Read by GetProductType and exposed through CommandInfo; it may be null, which
        /// GetProductType handles.
        /// </summary>
        private ProductCommandInfo commandInfo;

        protected ProductPresenter(IProductView view, ProductCommandInfo commandInfo) : base(view)
        {
            this.commandInfo = commandInfo;
        }

        protected ProductItem Product { get; set; }

        protected ProductCommandInfo CommandInfo
        {
            get { return commandInfo; }
        }

        protected override void ProcessDataTobeSaved()
        {
            // Product must already be loaded before a save reaches this step.
            Utilities.DataUpdate(View.ProductControl, Product);
        }

        protected void InitializeProduct()
        {
            Utilities.DataBind(Product, View.ProductControl);
        }

        protected string GetProductType()
        {
            return ProductPresenterHelper.GetProductType(commandInfo);
        }

        protected void NotifyChanged(RecordState recordState)
        {
            ProductPresenterHelper.NotifyChanged(Product, recordState);
        }
    }

    /// <summary>
    /// Also used by ProductKitPresenter and ServiceItemPresenter, so all product screens share the
    /// same type labels and change notification.
    /// </summary>
    internal static class ProductPresenterHelper
    {
        internal static string GetProductType(ProductCommandInfo commandInfo)
        {
            // A null command info gives an empty label.
            if (commandInfo == null)
                return string.Empty;
            // Only two types get their own labels, Inventory as "Stock" and NonInventory as
            // "Non-Stock". Every other type shows its enum name, so KitChild gives "KitChild".
            switch (commandInfo.ProductType)
            {
                case TordeMex.ProductType.Inventory: return "Stock";
                case TordeMex.ProductType.NonInventory: return "Non-Stock";
                default: return commandInfo.ProductType.ToString();
            }
        }

        internal static void NotifyChanged(ProductItem product, RecordState recordState)
        {
            // Wraps the single product in a one-element array. Subscribers such as
            // FindProductPresenter.OnProductChanged read it from args.Records.
            ObserverHelper.GetEvent<RecordChangedEvent<ProductItem>>().Publish(
                new RecordChangedEventArgs<ProductItem>(new[] { product }, recordState));
        }
    }
}
