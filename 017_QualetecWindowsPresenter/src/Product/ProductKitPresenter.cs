/*
 * Base for the kit screens. It binds a kit product to the kit control and turns the item grid's
 * Add, Edit and Delete buttons into product manager commands or a server delete. Derived
 * presenters load and save the kit itself. Removing a kit component publishes a ProductKitItem
 * change instead of editing the grid directly.
 */
using System;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Observer;
using Qualetec.Observer.EventArgs;
using Qualetec.Observer.EventNotification;
using Qualetec.Windows.Common;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Common.Commands;
using Qualetec.Windows.Controls.Button;
using Qualetec.Windows.Manager.Contracts;
using Qualetec.Windows.View.Product;

namespace Qualetec.Windows.Presenter.Product
{
    public abstract class ProductKitPresenter : ModePresenter<IProductKitView>
    {
        /// <summary>
        /// Kept only so derived presenters can read it through CommandInfo; it is never
        /// null-checked here.
        /// </summary>
        private ProductCommandInfo commandInfo;

        protected ProductKitPresenter(IProductKitView view, ProductCommandInfo commandInfo) : base(view)
        {
            this.commandInfo = commandInfo;
        }

        protected ProductItem Product { get; set; }

        protected ProductCommandInfo CommandInfo
        {
            get { return commandInfo; }
        }

        public override void PreparePresenter()
        {
            // Attached before the base preparation runs and detached again in Dispose.
            View.GridActionClick += View_GridActionClick;
            base.PreparePresenter();
        }

        protected override void ProcessDataTobeSaved()
        {
            // Copies the control's values back into Product; Product must already be set by the
            // derived presenter.
            Utilities.DataUpdate(View.ProductKitControl, Product);
        }

        protected void InitializeProduct()
        {
            Utilities.DataBind(Product, View.ProductKitControl);
        }

        protected void NotifyChanged(RecordState recordState)
        {
            ProductPresenterHelper.NotifyChanged(Product, recordState);
        }

        /// <summary>
        /// The item grid's Add saves a new kit first; Edit and Delete act on the selected component.
        /// </summary>
        private void View_GridActionClick(object sender, ButtonType buttonType, EventArgs e)
        {
            switch (buttonType)
            {
                case ButtonType.Add:
                    OnAddKitItem();
                    break;
                case ButtonType.Edit:
                    OnEditKitItem();
                    break;
                case ButtonType.Delete:
                    OnDeleteKitItem();
                    break;
            }
        }

        /// <summary>
        /// Validation short-circuits the save, so an invalid form is never sent. OnSaved runs only
        /// when SaveData reports success.
        /// </summary>
        private bool AutoSaved()
        {
            var result = View.IsValid() && SaveData(NotifyType.Auto);
            if (result)
                OnSaved();
            return result;
        }

        private void OnAddKitItem()
        {
            // A new kit has no Id yet, so in create mode it is saved first. If validation or the
            // save fails, no child item is added.
            if (View.FormMode == FormMode.CreateMode && !AutoSaved())
                return;
            // Opens a modal add screen for a KitChild whose ProductItemId is the parent kit's Id.
            ApplicationManager.Manager<IProductManager>().Execute(new AddCommand(SavingType.Manual, FormModal.Modal, new ProductCommandInfo { ProductItemId = Product.Id, ProductType = TordeMex.ProductType.KitChild }));
        }

        private void OnEditKitItem()
        {
            var selected = View.KitsetChild.SelectedProduct;
            if (selected != null)
                ApplicationManager.Manager<IProductManager>().Execute(new EditCommand(new ProductCommandInfo { UniqueId = selected.Id, ProductItemId = selected.Id, ProductType = TordeMex.ProductType.KitChild }, FormModal.Modal, SavingType.Text));
        }

        private void OnDeleteKitItem()
        {
            var selected = View.KitsetChild.SelectedProduct;
            // Nothing happens unless a component is selected and the user answers Yes.
            if (selected == null || ApplicationManager.MessageShowYesNo("Are you sure you want to delete this record?", "Delete Kit Item") != System.Windows.Forms.DialogResult.Yes)
                return;
            var response = Agent.ProductService.DeleteProductKitsetItem(new DeleteProductKitsetItemRequest { KitsetItemIds = new[] { selected.Id } });
            // On success the grid row is not removed here. Subscribers to the Deleted
            // ProductKitItem event receive the one removed item and handle the change.
            if (response.Success)
                ObserverHelper.GetEvent<RecordChangedEvent<ProductKitItem>>().Publish(new RecordChangedEventArgs<ProductKitItem>(new[] { selected }, RecordState.Deleted));
            else
                ApplicationManager.MessageShowWarning(response.Message, "Unable to delete kit item");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                View.GridActionClick -= View_GridActionClick;
            base.Dispose(disposing);
        }
    }
}
