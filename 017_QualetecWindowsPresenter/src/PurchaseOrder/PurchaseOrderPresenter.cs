/*
 * Holds the shared behaviour of the purchase order edit screens. Subclasses load the order with
 * GetPurchaseOrder and show it with InitializePurchaseOrderData, and ProcessDataTobeSaved copies
 * the view back into PurchaseOrder before saving. PreparePresenter hooks the supplier-changed and
 * grid-action events of the view's purchase order control, and Dispose unhooks them. A supplier
 * change copies that supplier's payment term onto the order. The grid's Add and Edit buttons open
 * the line item manager modally.
 */
using System;
using System.Linq;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Observer;
using Qualetec.Observer.EventArgs;
using Qualetec.Observer.EventNotification;
using Qualetec.Windows.Common;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Common.Commands;
using Qualetec.Windows.Controls.Button;
using Qualetec.Windows.Manager.Contracts;
using Qualetec.Windows.View.PurchaseOrder;

namespace Qualetec.Windows.Presenter.PurchaseOrder
{
    using PurchaseOrder = Qualetec.DorlaBex.Service.Common.DTO.PurchaseOrder;

    public abstract class PurchaseOrderPresenter : ModePresenter<IPurchaseOrderView>
    {
        /// <summary>
        /// Set once by the constructor and exposed read-only through CommandInfo.
        /// </summary>
        private PurchaseOrderCommandInfo commandInfo;

        protected PurchaseOrderPresenter(IPurchaseOrderView view, PurchaseOrderCommandInfo commandInfo) : base(view)
        {
            this.commandInfo = commandInfo;
        }

        /// <summary>
        /// The order being edited. Subclasses must set it before binding, saving or adding line
        /// items, because all of these read it.
        /// </summary>
        protected PurchaseOrder PurchaseOrder { get; set; }

        protected PurchaseOrderCommandInfo CommandInfo
        {
            get { return commandInfo; }
        }

        public override void PreparePresenter()
        {
            // Each call adds one more subscription, and Dispose removes one of each.
            View.PurchaseOrder.SupplierChanged += PurchaseOrder_SupplierChanged;
            View.PurchaseOrder.GridActionClick += PurchaseOrder_GridActionClick;
            base.PreparePresenter();
        }

        protected override void ProcessDataTobeSaved()
        {
            // Takes the same two objects as the DataBind call in InitializePurchaseOrderData, in
            // the reverse order.
            Utilities.DataUpdate(View.PurchaseOrder, PurchaseOrder);
        }

        protected void InitializePurchaseOrderData()
        {
            Utilities.DataBind(PurchaseOrder, View.PurchaseOrder);
            InitializePurchaseOrderTotal();
        }

        protected void InitializePurchaseOrderTotal()
        {
            View.PurchaseOrder.Subtotal = PurchaseOrder.Subtotal;
            View.PurchaseOrder.TaxTotal = PurchaseOrder.TaxTotal;
            // The total is recomputed here, not read from the order, so a subtotal of 200 and tax
            // of 15 show 215.
            View.PurchaseOrder.Total = PurchaseOrder.Subtotal + PurchaseOrder.TaxTotal;
        }

        protected PurchaseOrder GetPurchaseOrder()
        {
            var response = Agent.AccountPayableService.FindPurchaseOrder(new FindPurchaseOrderRequest
            {
                PurchaseOrderId = View.UniqueId
            });
            // A failed lookup warns and returns null. A successful lookup with no match also gives
            // null through FirstOrDefault, so callers must handle null.
            if (!response.Success)
            {
                ApplicationManager.MessageShowWarning(response.Message, "Unable to load purchase order");
                return null;
            }
            return response.PurchaseOrders.FirstOrDefault();
        }

        /// <summary>
        /// A newly picked supplier brings its payment term onto the order.
        /// </summary>
        protected void OnSupplierChanged(Guid supplierId)
        {
            var response = Agent.AccountPayableService.FindSupplier(new FindSupplierRequest { SupplierId = supplierId });
            // A failed lookup, an unknown supplier or a supplier without a term leaves the view's
            // current term unchanged.
            var supplier = response.Success ? response.Suppliers.FirstOrDefault() : null;
            if (supplier != null && supplier.PaymentTermId.HasValue)
            {
                View.PurchaseOrder.PaymentTermId = supplier.PaymentTermId.Value;
            }
        }

        private void PurchaseOrder_SupplierChanged(object sender, EventArgs e)
        {
            OnSupplierChanged(View.PurchaseOrder.SupplierId);
        }

        /// <summary>
        /// The line grid's Add saves a new order first; Edit opens the selected line.
        /// </summary>
        private void PurchaseOrder_GridActionClick(object sender, ButtonType buttonType, EventArgs e)
        {
            // Every button type other than Add and Edit is ignored.
            switch (buttonType)
            {
                case ButtonType.Add:
                    OnAddLineItem();
                    break;
                case ButtonType.Edit:
                    OnEditLineItem();
                    break;
            }
        }

        private bool AutoSaved()
        {
            // SaveData is not called when the view is invalid, and OnSaved runs only when the save
            // succeeded.
            var result = View.IsValid() && SaveData(NotifyType.Auto);
            if (result)
                OnSaved();
            return result;
        }

        private void OnAddLineItem()
        {
            // In create mode the order is saved first, so that PurchaseOrder.Id exists for the
            // line to reference. If that save fails, nothing opens. Other modes skip the save.
            if (View.FormMode == FormMode.CreateMode && !AutoSaved())
                return;
            // ActionId ties the new line to this order, and the order's supplier becomes the
            // line's default supplier.
            ApplicationManager.Manager<ILineItemManager>().Execute(new AddCommand(SavingType.Manual, FormModal.Modal, new LineItemCommandInfo { ActionId = PurchaseOrder.Id, LineItemType = TordeMex.LineItemType.PurchaseOrder, DefaultSupplierId = PurchaseOrder.SupplierId }));
        }

        private void OnEditLineItem()
        {
            var selected = View.PurchaseOrder.LineItemsControl.SelectedLineItem;
            // With no line selected, nothing happens.
            if (selected != null)
                ApplicationManager.Manager<ILineItemManager>().Execute(new EditCommand(new LineItemCommandInfo { UniqueId = selected.Id, LineItemType = TordeMex.LineItemType.PurchaseOrder, LineItemSubType = (TordeMex.LineItemSubType)selected.LineItemSubType }, FormModal.Modal, SavingType.Text));
        }

        /// <summary>
        /// A single-element array is published, and the state defaults to Added.
        /// </summary>
        protected void NotifyChanged(RecordState recordState = RecordState.Added)
        {
            ObserverHelper.GetEvent<RecordChangedEvent<PurchaseOrder>>().Publish(
                new RecordChangedEventArgs<PurchaseOrder>(new[] { PurchaseOrder }, recordState));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Handlers are removed only on explicit disposal, before the base class disposes.
                View.PurchaseOrder.SupplierChanged -= PurchaseOrder_SupplierChanged;
                View.PurchaseOrder.GridActionClick -= PurchaseOrder_GridActionClick;
            }
            base.Dispose(disposing);
        }
    }
}
