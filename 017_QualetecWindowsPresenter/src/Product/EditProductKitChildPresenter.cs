/*
 * Edits one product kit item in a line item view. InitializeData looks the item up through the
 * product service by the id in the command info, binds it to the view's line item control and sets
 * the window title. ProcessDataTobeSaved copies the control's values back into the same item, and
 * Execute sends it to the service. OnSaved then raises Executed and publishes a record-changed
 * event.
 */
using System;
using System.Linq;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.DorlaBex.Service.Contracts;
using Qualetec.Observer;
using Qualetec.Observer.EventArgs;
using Qualetec.Observer.EventNotification;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Presenter.LineItem;
using Qualetec.Windows.View.LineItem;
using Qualetec.Windows.View.Product;
using Qualetec.Windows;

namespace Qualetec.Windows.Presenter.Product
{
    public class EditProductKitChildPresenter : LineItemPresenter<ILineItemView>
    {
        public override event ExecuteItemHandler Executed;

        private ProductCommandInfo commandInfo;
        /// <summary>
        /// Loaded kit item that binding, saving and the title all share; stays null when the lookup
        /// fails or finds nothing.
        /// </summary>
        private ProductKitItem _kitItem;

        public EditProductKitChildPresenter(ILineItemView view, ProductCommandInfo cmdInfo): base(view, null)
        {
            commandInfo = cmdInfo;
        }

        protected override void InitializeProductData()
        {
            Qualetec.Windows.Common.Utilities.DataBind(_kitItem, View.LineItemControl);
        }

        protected override void InitializeData()
        {
            try
            {
                _kitItem = GetKitItem();
                View.BeginDataBinding();
                // Returning here still runs the finally block, so EndDataBinding pairs with
                // BeginDataBinding and SetTitle quietly skips the null item.
                if (_kitItem == null)
                {
                    return;
                }

                InitializeProductData();
                // Pricing percentage stays editable unless the item's PriceTypeId is 3.
                View.LineItemControl.AllowEditPricingPercentage = _kitItem.PriceTypeId != 3;

                base.InitializeData();
            }
            finally
            {
                // Runs even if loading throws, so the view never stays in data-binding mode.
                SetTitle();
                View.EndDataBinding();
            }
        }

        protected override void ProcessDataTobeSaved()
        {
            // Without this copy, Execute would send the item as it was loaded, without the user's
            // edits.
            Qualetec.Windows.Common.Utilities.DataUpdate(View.LineItemControl, _kitItem);
        }

        protected override bool Execute()
        {
            var productItemService = Agent.ProductService;
            // The update request carries a single-element array holding just this item.
            UpdateProductKitsetItemRespone response = productItemService.UpdateProductKitsetItem(new UpdateProductKitsetItemRequest
            {
                KitItems = new ProductKitItem[] { _kitItem }
            });

            if (!response.Success)
            {
                ApplicationManager.MessageShowWarning(response.Message, "Unable to update kitset child");
            }
            // False after a failed update, once the warning has been shown.
            return response.Success;
        }

        protected override void OnSaved()
        {
            if (Executed != null)
            {
                Executed(_kitItem.Id);
            }
            // Published as Updated so listeners for kit item changes receive the edited item.
            ObserverHelper.GetEvent<RecordChangedEvent<ProductKitItem>>().Publish(
                        new RecordChangedEventArgs<ProductKitItem>(
                            new[] { _kitItem }, RecordState.Updated));
        }        

        protected override void SetTitle()
        {
            if (_kitItem == null)
            {
                return;
            }
            // For example, description "Widget" and code "W1" give "Edit Product -- Widget (W1)".
            View.Title = String.Format("Edit Product -- {0} ({1})", _kitItem.ProductDescription, _kitItem.ProductCode);
        }

        private ProductKitItem GetKitItem()
        {
            var productItemService = Agent.ProductService;
            FindProductKitItemResponse response = productItemService.FindProductKitItem(new FindProductKitItemRequest
            {
                KitItemIds = new Guid[] { commandInfo.ProductItemId }
            });

            if (!response.Success)
            {
                ApplicationManager.MessageShowWarning(response.Message, "Unable to load KitItem");
                return null;
            }
            // Takes the first returned item, or null when the collection is null or empty.
            return response.KitItems == null ? null : response.KitItems.FirstOrDefault();
        }
    }
}
