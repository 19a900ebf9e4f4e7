/*
 * Drives the edit form for one purchase order: it loads the order, sets form mode and command
 * availability from its status and void flag, and streams the order's lines into the grid in
 * pages. PreparePresenter must run first, because it fetches the order, creates the line list and
 * wires view and aggregator handlers that every later step reads. Line changes, item receipts and
 * bill conversions published elsewhere come back through the event aggregator; each reloads the
 * order and recomputes the title, totals or commands. Dispose unhooks all of these handlers and
 * stops any line load still running.
 */
namespace Qualetec.Windows.Presenter.PurchaseOrder
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Dynamic;
    using System.Reactive.Concurrency;
    using System.Reactive.Linq;
    using System.Threading;

    using Qualetec.DorlaBex.Proxy;
    using Qualetec.DorlaBex.Service.Common.DTO;
    using Qualetec.DorlaBex.Service.Common.Request;
    using Qualetec.DorlaBex.Service.Common.Response;
    using Qualetec.Observer;
    using Qualetec.Observer.EventArgs;
    using Qualetec.Observer.EventNotification;
    using Qualetec.Windows.Args;
    using Qualetec.Windows.Common.CommandInfos;
    using Qualetec.Windows.Common.Commands;
    using Qualetec.Windows.Common.Events;
    using Qualetec.Windows.Controls;
    using Qualetec.Windows.Interfaces;
    using Qualetec.Windows.View.PurchaseOrder;

    /// <summary>
    /// Edit presenter for an existing order; PurchaseOrder, View and Agent come from the base
    /// presenter.
    /// </summary>
    public class EditPurchaseOrderPresenter : PurchaseOrderPresenter
    {
        /// <summary>
        /// Subscription of the line load in progress; disposing it stops further page requests and
        /// deliveries.
        /// </summary>
        private IDisposable _obserser;
        private AsyncBindingList<LineItem> _lineItems;
        /// <summary>
        /// Aggregator tokens, kept only so RemoveEventHandlers can unsubscribe the same handlers.
        /// </summary>
        private SubscriptionToken _lineItemToken;
        private SubscriptionToken _receivedToken;
        private SubscriptionToken _poconvertedToken;
        /// <summary>
        /// Row to reselect after the grid is refilled or a change event arrives; null means select
        /// the first row.
        /// </summary>
        private Guid? _currentSelectedId;

        #region ctor

        public EditPurchaseOrderPresenter(IPurchaseOrderView view, PurchaseOrderCommandInfo commandInfo)
            : base(view, commandInfo)
        {
        }
        #endregion

        #region IPresenter
        /// <summary>
        /// Fetches the order before anything else, since form mode, defaults and handlers all read
        /// PurchaseOrder. The form stays editable only for status 1 or 2 that is not void; status 2
        /// with IsVoid, or any other status, makes it read-only. _lineItems is created before
        /// AddEventHandlers because DataNeeded and the change handlers use it.
        /// </summary>
        public override void PreparePresenter()
        {
            PurchaseOrder = GetPurchaseOrder();
            // do not allow edit if state is closed
            if (new[] { 1, 2 }.Contains(PurchaseOrder.StatusId))
            {
                if (PurchaseOrder.IsVoid)
                {
                    View.FormMode = FormMode.ReadOnly;
                }
            }
            else
            {
                View.FormMode = FormMode.ReadOnly;
            }

            _lineItems = View.PurchaseOrder.LineItemsControl.CreateSource();

            PrepareDefaults();
            AddEventHandlers();
            base.PreparePresenter();
        }

        #endregion

        /// <summary>
        /// The finally block closes the binding scope even if loading throws; lines arrive
        /// asynchronously, so the grid has its own Begin/End scope in PopulatePurchaseOrderLines
        /// and OnLoaded.
        /// </summary>
        protected override void InitializeData()
        {
            try
            {
                View.BeginDataBinding();
                InitializePurchaseOrderData();
                base.InitializeData();
                PopulatePurchaseOrderLines();
                SetTitle();
            }
            finally
            {
                View.EndDataBinding();
            }
        }

        /// <summary>
        /// Sends the whole order in one update request; on failure it shows the service message and
        /// returns false.
        /// </summary>
        protected override bool Execute()
        {
            var response = Agent.AccountPayableService.UpdatePurchaseOrder(new UpdatePurchaseOrderRequest
                                                                         {
                                                                             PurchaseOrder =
                                                                                 PurchaseOrder
                                                                         });

            if (response.Success == false)
            {
                ApplicationManager.MessageShowWarning(response.Message, "Unable to save purchase order");
            }

            return response.Success;
        }

        /// <summary>
        /// Raises Executed with the order id before broadcasting an Updated change for other
        /// listeners.
        /// </summary>
        protected override void OnSaved()
        {
            if (Executed != null)
            {
                Executed(PurchaseOrder.Id);
            }

            NotifyChanged(RecordState.Updated);
        }

        /// <summary>
        /// Produces "Edit Purchase Order -- {number} -- {status}", with " -- VOID" appended by
        /// GetStatus for void orders.
        /// </summary>
        protected override void SetTitle()
        {
            View.Title = string.Format(
                "Edit Purchase Order -- {0} -- {1}", 
                PurchaseOrder.OrderNumber, 
                GetStatus());
        }

        public override event ExecuteItemHandler Executed;

        public override event ExecuteItemHandler<ItemExecuteEventArgs> ItemExecuted;

        /// <summary>
        /// The line-change handler runs on the UI thread and the conversion listener on a
        /// background thread; the receipt handler gives no thread option.
        /// </summary>
        private void AddEventHandlers()
        {
            View.PurchaseOrder.DataNeeded += PurchaseOrderControl_DataNeeded;
            View.GetingCustomProperty += View_GetingCustomProperty;
            View.ReceiveItem += View_ReceiveItem;
            View.Bill += View_Bill;
            _lineItemToken = ObserverHelper.GetEvent<RecordChangedEvent<LineItem>>().Subscribe(OnLineItemChanged, ThreadOption.UIThread);
            _receivedToken = ObserverHelper.GetEvent<ItemReceivedEvent>().Subscribe(OnItemReceived);
            _poconvertedToken = ObserverHelper.GetEvent<ConvertedOrderToBillEvent>().Subscribe(OnPOConvertedToBillListener, ThreadOption.BackgroundThread);
        }

        private void RemoveEventHandlers()
        {
            View.PurchaseOrder.DataNeeded -= PurchaseOrderControl_DataNeeded;
            View.GetingCustomProperty -= View_GetingCustomProperty;
            View.ReceiveItem -= View_ReceiveItem;
            View.Bill -= View_Bill;
            ObserverHelper.GetEvent<RecordChangedEvent<LineItem>>().Unsubscribe(_lineItemToken);
            ObserverHelper.GetEvent<ItemReceivedEvent>().Unsubscribe(_receivedToken);
            ObserverHelper.GetEvent<ConvertedOrderToBillEvent>().Unsubscribe(_poconvertedToken);
        }

        #region Commands

        /// <summary>
        /// AllowModifyField is true for status 1 whatever IsVoid is, and for status 2 only when the
        /// order is not void.
        /// </summary>
        private void PrepareDefaults()
        {
            // prepare commands
            PrepareCommands();

            // only allow for edit if not converted to supplier invoice
            View.AllowModifyField = PurchaseOrder.StatusId == 1 // initial state
                                    || (PurchaseOrder.StatusId == 2 && !PurchaseOrder.IsVoid); // backorder
        }

        /// <summary>
        /// Billing is offered only at status 4; receiving is offered for every status except 4 and
        /// 5, and never for a void order.
        /// </summary>
        private void PrepareCommands()
        {
            View.AllowBill = PurchaseOrder.StatusId == 4;
            View.AllowReceiveItems = PurchaseOrder.StatusId != 4 && PurchaseOrder.StatusId != 5
                                     && !PurchaseOrder.IsVoid;
        }

        /// <summary>
        /// Supplies the order with a snapshot array of the current lines; Dictionary.Add throws if
        /// the caller's dictionary already holds this order.
        /// </summary>
        private void PurchaseOrderControl_DataNeeded(Dictionary<PurchaseOrder, LineItem[]> dataHolder)
        {
            dataHolder.Add(PurchaseOrder, _lineItems.ToArray());
        }

        /// <summary>
        /// Property names other than these two leave args.Value unchanged.
        /// </summary>
        private void View_GetingCustomProperty(CustomPropertyEventArgs args)
        {
            switch (args.PropertyName)
            {
                case "EmailToAddress":
                    args.Value = GetSupplierEmailAddress();
                    break;

                case "ObjectId":
                    args.Value = PurchaseOrder.Id;
                    break;
            }
        }

        /// <summary>
        /// Returns the first matching supplier that has a non-blank email, or null when the lookup
        /// fails or none has one.
        /// </summary>
        private string GetSupplierEmailAddress()
        {
            var response = Agent.AccountPayableService.FindSupplier(
                new FindSupplierRequest { SupplierId = PurchaseOrder.SupplierId });
            if (response.Success)
            {
                var supplier = response.Suppliers.FirstOrDefault(e => !string.IsNullOrWhiteSpace(e.Email));
                if (supplier != null)
                {
                    return supplier.Email;
                }
            }

            return null;
        }

        /// <summary>
        /// Opens the receive-item editor modally; this presenter refreshes when an
        /// ItemReceivedEvent for the same order id arrives.
        /// </summary>
        private void View_ReceiveItem(object sender, EventArgs e)
        {
            ApplicationManager.Manager<Manager.Contracts.IReceiveItemManager>().Execute(
                new EditCommand(
                    new ReceiveItemCommandInfo() { UniqueId = PurchaseOrder.Id }, FormModal.True, SavingType.CustomEvent));
        }

        /// <summary>
        /// Answering No returns at once; the busy indicator is switched off in finally, so an early
        /// return or an exception still clears it.
        /// </summary>
        private void View_Bill(object sender, EventArgs e)
        {
            if (ApplicationManager.MessageShowYesNo("Are you sure you want to bill this Purchase Order?", "Qualetec workshop")
                == System.Windows.Forms.DialogResult.No)
            {
                return;
            }

            try
            {
                ApplicationManager.ApplicationBusy(true);
                var response =
                    Agent.AccountPayableService.ConvertPurchaseOrderToSupplierInvoice(
                        new ConvertPurchaseOrderToSupplierInvoiceRequest { PurchaseOrderId = this.PurchaseOrder.Id });
                // On failure no invoice editor opens and the order is not announced as converted.
                if (response.Success == false)
                {
                    ApplicationManager.MessageShowWarning(
                        response.Message, 
                        "Unable to convert to supplier invoice");
                    return;
                }

                ApplicationManager.Manager<Manager.Contracts.ISupplierInvoiceManager>().Execute(
                    new EditCommand(
                        new SupplierInvoiceCommandInfo() { UniqueId = response.SupplierInvoice.Id }));

                // Runs only after the invoice editor was started for the new invoice id.
                OnConvertedToBill();
            }
            finally
            {
                ApplicationManager.ApplicationBusy(false);
            }
        }

        /// <summary>
        /// Broadcasts the order as Deleted so lists showing it drop it, then raises ItemExecuted
        /// with SavingType.CustomEvent.
        /// </summary>
        private void OnConvertedToBill()
        {
            NotifyChanged(RecordState.Deleted);
            if (ItemExecuted != null)
            {
                ItemExecuted(new ItemExecuteEventArgs(PurchaseOrder.Id, SavingType.CustomEvent));
            }
        }
        #endregion

        #region Helpers

        /// <summary>
        /// Ignores conversions of other orders; for this one it reloads the order, then recomputes
        /// the commands, field permission and title from the new status.
        /// </summary>
        private void OnPOConvertedToBillListener(ConvertedOrderToBillEventArgs args)
        {
            if (args.PurchaseOrder != null)
            {
                if (args.PurchaseOrder.Id == PurchaseOrder.Id)
                {
                    // refresh
                    PurchaseOrder = GetPurchaseOrder();
                    if (PurchaseOrder.StatusId != 1
                        || (PurchaseOrder.StatusId != 2 && PurchaseOrder.IsVoid))
                    {
                        View.FormMode = FormMode.ReadOnly;
                    }

                    PrepareDefaults();
                    SetTitle();
                }
            }
        }

        /// <summary>
        /// Clears the list and cancels any earlier load before starting, so pages from two loads
        /// never mix. Pages are read on the default scheduler and grouped into batches of up to
        /// 100. Each batch is added to _lineItems on the synchronization context that is current at
        /// this call. Finally runs OnLineItemsPopulated after both completion and error; OnLoaded
        /// runs only on normal completion.
        /// </summary>
        private void PopulatePurchaseOrderLines()
        {
            _lineItems.Clear();
            DisposeObservers();
            View.PurchaseOrder.LineItemsControl.BeginDataBinding();
            _obserser = GetPurchaseOrderLines().ToObservable(Scheduler.Default)
                .Buffer(100)
                .ObserveOn(SynchronizationContext.Current)
                .Finally(() => OnLineItemsPopulated())
                .Subscribe(data => _lineItems.AddRange(data), ex =>
                    {
                        ApplicationManager.MessageShowWarning(
                            ex.Message, 
                            "Unable to load purchase order lines");
                    }, OnLoaded);
        }

        /// <summary>
        /// Ends the grid binding scope opened in PopulatePurchaseOrderLines and restores the
        /// remembered row or falls back to the first row.
        /// </summary>
        private void OnLoaded()
        {
            View.PurchaseOrder.LineItemsControl.EndDataBinding();
            if (_currentSelectedId.HasValue)
            {
                View.PurchaseOrder.LineItemsControl.CurrentRow = _currentSelectedId.Value;
            }
            else
            {
                View.PurchaseOrder.LineItemsControl.CurrentRow = Guid.Empty;
                View.PurchaseOrder.LineItemsControl.SelectFirstRow();
            }
        }

        /// <summary>
        /// Lazy pager: each page is requested only when the consumer asks for more items. The loop
        /// stops only when a page comes back empty. With 250 lines it requests skip 0, 100, 200 and
        /// 300, and the fourth, empty page ends it. A failed response throws, which reaches the
        /// subscriber's error handler.
        /// </summary>
        private IEnumerable<LineItem> GetPurchaseOrderLines()
        {
            _lineItems.Clear();
            var take = 100;
            var skip = 0;
            var hasMore = true;
            var request = new FindLineItemRequest
                              {
                                  Paging = new Paging() { Take = take },
                                  ActionId = PurchaseOrder.Id
                              };

            do
            {
                // The same request object is reused; only Skip changes between pages.
                request.Paging.Skip = skip;
                var response = Agent.LineItemService.FindLineItem(request);

                if (response.Success)
                {
                    skip += take;
                    if (response.LineItems.Any() == false)
                    {
                        hasMore = false;
                    }

                    // send to client
                    foreach (var lineItem in response.LineItems)
                    {
                        yield return lineItem;
                    }
                }
                else
                {
                    hasMore = false;
                    throw new Exception(
                        string.IsNullOrWhiteSpace(response.Message)
                            ? "There was problem loading line items"
                            : response.Message);
                }
            }
            while (hasMore);
        }

        /// <summary>
        /// Reacts only when at least one changed record belongs to this order. For a deletion, the
        /// next row to select is chosen before the list is synchronized, while the deleted row is
        /// still in the grid's list. Otherwise the first changed record becomes the selection.
        /// </summary>
        private void OnLineItemChanged(RecordChangedEventArgs<LineItem> args)
        {
            if (args.Records.Any(li => li.ActionId == PurchaseOrder.Id))
            {
                if (args.RecordState == RecordState.Deleted)
                {
                    var itemToSelect = Common.Utilities.GetItemToSelect(
                        args.Records.FirstOrDefault(), 
                        View.PurchaseOrder.LineItemsControl.LineItems);
                    if (itemToSelect != null)
                    {
                        _currentSelectedId = itemToSelect.Id;
                    }
                }
                else
                {
                    _currentSelectedId = args.Records.FirstOrDefault().Id;
                }

                View.PurchaseOrder.LineItemsControl.BeginDataBinding();
                // Merges the records into _lineItems according to the record state, inside a
                // binding scope so the grid refreshes once.
                Common.Utilities.SyncrhonizeList(
                    _lineItems, 
                    args.Records, 
                    args.RecordState, 
                    Common.Utilities.UpdateExistingRecord);
                View.PurchaseOrder.LineItemsControl.EndDataBinding();

                View.PurchaseOrder.LineItemsControl.CurrentRow = _currentSelectedId.GetValueOrDefault();
                // Edit and delete stay available only while at least one line remains.
                View.PurchaseOrder.LineItemsControl.AllowEdit = _lineItems.Any();
                View.PurchaseOrder.LineItemsControl.AllowDelete = _lineItems.Any();
                UpdatePurchaseOrder();
            }
        }

        /// <summary>
        /// Reloads the order for this id and merges the received lines as updates; status changes
        /// from receiving then reach the commands and title.
        /// </summary>
        private void OnItemReceived(ItemReceivedEventArgs args)
        {
            if (args.Order != null)
            {
                if (args.Order.Id == PurchaseOrder.Id)
                {
                    // refresh
                    PurchaseOrder = GetPurchaseOrder();
                    if (args.LineItems != null)
                    {
                        Common.Utilities.SyncrhonizeList(
                            _lineItems, 
                            args.LineItems, 
                            RecordState.Updated, 
                            Common.Utilities.UpdateExistingRecord);
                    }

                    PrepareDefaults();
                    SetTitle();
                }
            }
        }

        /// <summary>
        /// Reloads the order so InitializePurchaseOrderTotal works from current values, then
        /// broadcasts it as Updated.
        /// </summary>
        private void UpdatePurchaseOrder()
        {
            PurchaseOrder = GetPurchaseOrder();
            InitializePurchaseOrderTotal();
            NotifyChanged(RecordState.Updated);
        }

        /// <summary>
        /// Runs from Finally, so the grid buttons are set even when loading failed. Adding needs
        /// only an editable status; edit and delete also need at least one line.
        /// </summary>
        private void OnLineItemsPopulated()
        {
            var hasAny = _lineItems.Any();
            var purchaseOrderStatus = (TordeMex.PurchaseOrderStatus)this.PurchaseOrder.StatusId;
            var allowEdit = purchaseOrderStatus != TordeMex.PurchaseOrderStatus.Billed
                            && !PurchaseOrder.IsVoid;
            View.PurchaseOrder.LineItemsControl.AllowDelete = hasAny && allowEdit;
            View.PurchaseOrder.LineItemsControl.AllowEdit = hasAny && allowEdit;
            View.PurchaseOrder.LineItemsControl.AllowAdd = allowEdit;
        }

        /// <summary>
        /// Maps StatusId to its enum name; for a void order the result becomes "{name} -- VOID".
        /// </summary>
        private string GetStatus()
        {
            string status = Enum.GetName(
                typeof(TordeMex.PurchaseOrderStatus), 
                (TordeMex.PurchaseOrderStatus)PurchaseOrder.StatusId);
            if (PurchaseOrder.IsVoid)
            {
                status = string.Format("{0} -- VOID", status);
            }

            return status;
        }

        /// <summary>
        /// Setting the field to null makes repeated calls harmless.
        /// </summary>
        private void DisposeObservers()
        {
            if (_obserser != null)
            {
                _obserser.Dispose();
                _obserser = null;
            }
        }

        /// <summary>
        /// Cancels any line load and unhooks view and aggregator handlers, so no callback reaches
        /// this presenter after disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // dispose all observers
                DisposeObservers();
                RemoveEventHandlers();
            }

            base.Dispose(disposing);
        }
        #endregion
    }
}
