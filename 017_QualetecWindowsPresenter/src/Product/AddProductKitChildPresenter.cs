/*
 * Builds kitset child records from the products selected in a line-item grid and saves them in one
 * service call. ProcessDataTobeSaved turns each selected record into a ProductKitItem by copying
 * every property whose name matches on the source product. It then stamps kit-specific fields,
 * including the kitset header Id taken from the command info. Execute sends the whole array to
 * AddProductKitsetItem and warns on failure. OnSaved publishes the same array as Added through the
 * observer.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Presenter.LineItem;
using Qualetec.Windows.View.LineItem;
using Qualetec.Observer;
using Qualetec.Observer.EventArgs;
using Qualetec.Observer.EventNotification;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Windows;

namespace Qualetec.Windows.Presenter.Product
{
    /// <summary>
    /// Presenter for creating a kitset child
    /// </summary>
    public class AddProductKitChildPresenter : AddLineItemPresenter
    {
        /// <summary>
        /// Filled by ProcessDataTobeSaved and read by Execute and OnSaved, so both work on the same
        /// array of new kit items.
        /// </summary>
        private ProductKitItem[] kitChildren;
        /// <summary>
        /// Supplies ProductItemId, which GetKitChild uses as the kitset header for every child.
        /// </summary>
        private ProductCommandInfo commandInfo;

        /// <summary>
        /// Initialize instance of the <see cref="AddProductKitChildPresenter"/>
        /// </summary>
        /// <param name="view">LineItem view</param>
        /// <param name="commandInfo">ProductCommand Info</param>
        /// <see cref="IAddLineItemView"/>
        public AddProductKitChildPresenter(IAddLineItemView view, ProductCommandInfo commandInfo) :
            base(view, null)
        {
            this.commandInfo = commandInfo;
        }

        /// <summary>
        /// Occurs when the save has completed
        /// </summary>
        public override event ExecuteItemHandler Executed;

        #region execution

        public override void PreparePresenter()
        {
            base.PreparePresenter();
        }

        /// <summary>
        /// Process the data that will be saved
        /// </summary>
        protected override void ProcessDataTobeSaved()
        {
            // Recomputed on each save from the grid's current selection; an empty selection gives
            // an empty array.
            kitChildren = GetKitChidren();
        }
        /// <summary>
        /// Execute the save
        /// </summary>
        protected override bool Execute()
        {
            // Every selected child goes in one request, so the children are all sent together.
            AddProductKitsetItemResponse response = Agent.ProductService.AddProductKitsetItem(new AddProductKitsetItemRequest
            {
                KitItems = kitChildren
            });

            if (!response.Success)
            {
                ApplicationManager.MessageShowWarning(response.Message, "Unable to add kitset child");
            }
            return response.Success;
        }
        /// <summary>
        /// On completion of save, publish the added kit items
        /// </summary>
        protected override void OnSaved()
        {
            // Subscribers receive the full kitChildren array, with the Ids generated in
            // GetKitChild, marked as Added.
            ObserverHelper.GetEvent<RecordChangedEvent<ProductKitItem>>().Publish(new RecordChangedEventArgs<ProductKitItem>(kitChildren, RecordState.Added));
        }
        /// <summary>
        /// Set the view title
        /// </summary>
        protected override void SetTitle()
        {
            View.Title = "Add Kitset product item";
        }

        #endregion

        /// <summary>
        /// Get kit children
        /// </summary>
        private ProductKitItem[] GetKitChidren()
        {
            // Value requires each selected record to have a ProductId; a null one throws
            // InvalidOperationException. Each Id is resolved to a ProductItem and converted in
            // selection order.
            return View.SelectedGrid.GetSelectedRecords().Select(i => GetKitChild(GetProduct(i.ProductId.Value))).ToArray();
        }
        /// <summary>
        /// Get kit child
        /// </summary>
        private ProductKitItem GetKitChild(ProductItem product)
        {
            ProductKitItem result = new ProductKitItem();
            PropertyDescriptorCollection sourceProperty = TypeDescriptor.GetProperties(product);
            // Properties are matched by name only, using TypeDescriptor on both objects, so any
            // same-named property on ProductItem is copied, including Id and ProductType, which
            // are overwritten below.
            var properties = from PropertyDescriptor p in TypeDescriptor.GetProperties(result) select p;
            foreach (PropertyDescriptor targetProperty in properties)
            {
                PropertyDescriptor sourceProperties = sourceProperty[targetProperty.Name];
                if (sourceProperties != null)
                {
                    targetProperty.SetValue(result, sourceProperties.GetValue(product));
                }
            }
            // These assignments run after the copy so they win over copied values: example, a
            // product with Id P becomes a child with a new Id, ProductItemId P, the header Id from
            // commandInfo, Kit type and quantity 1.
            result.Id = Guid.NewGuid();
            result.ProductType = (int)TordeMex.ProductType.Kit;
            result.ProductItemId = product.Id;
            result.KitsetHeaderId = commandInfo.ProductItemId;
            result.Quantity = 1m;
            return result;
        }

    }
}
