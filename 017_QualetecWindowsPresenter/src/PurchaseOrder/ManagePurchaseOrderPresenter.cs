/*
 * Lists the purchase orders matching the search criteria a page at a time, opens the add and edit
 * screens for them, deletes through the purchase order manager, opens the receive-items screen for
 * the selected order and bills it (converts it to a supplier invoice, which is then opened).
 * Orders changed on other screens are merged into the list when they match the criteria.
 */
using System;
using System.Linq;
using System.Linq.Dynamic;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Observer;
using Qualetec.Observer.EventArgs;
using Qualetec.Observer.EventNotification;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Common.Commands;
using Qualetec.Windows.Common.Events;
using Qualetec.Windows.Common.Presenter;
using Qualetec.Windows.Controls;
using Qualetec.Windows.Controls.Button;
using Qualetec.Windows.Controls.Grid;
using Qualetec.Windows.Manager.Contracts;
using Qualetec.Windows.View.PurchaseOrder;

namespace Qualetec.Windows.Presenter.PurchaseOrder
{
    public class ManagePurchaseOrderPresenter : SearchPresenter<IFindPurchaseOrderView>
    {
        /// <summary>
        /// Used both as the grid's page size and as the Take in LoadPage, so the two stay in step.
        /// </summary>
        private const int PageSize = 100;
        /// <summary>
        /// Holds only the page currently shown, not every matching order.
        /// </summary>
        private AsyncBindingList<PurchaseOrderSummary> _orders;
        private SubscriptionToken _orderToken;
        private SubscriptionToken _receivedToken;

        public ManagePurchaseOrderPresenter(IFindPurchaseOrderView view, PurchaseOrderCommandInfo commandInfo)
            : base(view)
        {
        }

        public override void PreparePresenter()
        {
            _orders = View.OrderGrid.CreateSource();
            View.OrderGrid.PageSize = PageSize;
            // With pagination on, the grid asks for pages through LoadData, which OnLoadData
            // passes to LoadPage.
            View.OrderGrid.SupportPagination = true;
            ViewTextHeaderName = "Manage Purchase Order";
            // Runs before any rows exist, so every action starts disabled.
            EnableActions();
            View.FindPuchaseOrderControl.Search += OnSearch;
            View.ReceiveItem += OnReceiveItem;
            View.BillOrder += OnBillOrder;
            View.OrderGrid.SelectionChanged += OnSelectionChanged;
            View.OrderGrid.LoadData += OnLoadData;
            // Edits made on other screens are handled on the UI thread because the handler changes
            // the bound list.
            _orderToken = ObserverHelper.GetEvent<RecordChangedEvent<DorlaBex.Service.Common.DTO.PurchaseOrder>>().Subscribe(OnOrderChanged, ThreadOption.UIThread);
            // receiving changes the order's status, which decides Bill and Receive items
            _receivedToken = ObserverHelper.GetEvent<ItemReceivedEvent>().Subscribe(a => OnOrderChanged(new RecordChangedEventArgs<DorlaBex.Service.Common.DTO.PurchaseOrder>(new[] { a.Order }, RecordState.Updated)), ThreadOption.UIThread);
            base.PreparePresenter();
        }

        protected override void InitializeData()
        {
            base.InitializeData();
            // The first load always asks for page 1 of the current criteria.
            LoadPage(new PaginationEventArgs(1, PageSize));
        }

        protected override void OnButtonClick(object sender, ButtonType buttonType)
        {
            switch (buttonType)
            {
                case ButtonType.Add:
                    ApplicationManager.Manager<IPurchaseOrderManager>().Execute(new AddCommand());
                    break;
                case ButtonType.Edit:
                    // Edit uses the selected summary's Id; with nothing selected the button does
                    // nothing.
                    var selected = View.OrderGrid.SelectedOrder;
                    if (selected != null)
                        ApplicationManager.Manager<IPurchaseOrderManager>().Execute(new EditCommand(new PurchaseOrderCommandInfo { UniqueId = selected.Id }));
                    break;
                case ButtonType.Delete:
                    OnDelete();
                    break;
                default:
                    base.OnButtonClick(sender, buttonType);
                    break;
            }
        }

        /// <summary>
        /// The query holds at most one criterion: OrderNumber starting with the typed text. Blank
        /// or whitespace text gives an empty query.
        /// </summary>
        protected override Query BuildQuery()
        {
            var query = new Query();
            if (!string.IsNullOrWhiteSpace(View.FindPuchaseOrderControl.OrderNumber))
                query.AddQuery(new TheCriteria<string>(Operator.StartsWith) { Field = "OrderNumber", Value = View.FindPuchaseOrderControl.OrderNumber });
            return query;
        }

        private void OnSearch(object sender, EventArgs e)
        {
            // The pager is reset so it matches the reload of page 1 with the new criteria.
            View.OrderGrid.ResetPaging();
            LoadPage(new PaginationEventArgs(1, PageSize));
        }

        private void OnLoadData(object sender, PaginationEventArgs e)
        {
            LoadPage(e);
        }

        /// <summary>
        /// Page numbers below 1 are treated as 1. Example: with 250 matching orders, page 3 asks
        /// for Skip 200 and Take 100 and gets the last 50.
        /// </summary>
        private void LoadPage(PaginationEventArgs page)
        {
            var find = View.FindPuchaseOrderControl;
            var response = Agent.AccountPayableService.FindPurchaseOrderSummary(new FindPurchaseOrderSummaryRequest
            {
                Paging = new Paging { Skip = (Math.Max(page.Page, 1) - 1) * PageSize, Take = PageSize },
                OrderNumber = find.OrderNumber,
                SupplierId = find.SupplierId,
                StatusId = find.StatusId,
                FilterDateType = find.DateTypeFilter,
                DatePeriod = find.Period,
                StartDate = find.StartDate,
                EndDate = find.EndDate
            });
            // On failure the previous page stays on screen and the actions are not re-evaluated.
            if (!response.Success)
            {
                ApplicationManager.MessageShowWarning(response.Message, "Unable to load purchase orders");
                return;
            }
            // The page's rows are replaced inside one binding batch so the grid refreshes once.
            View.OrderGrid.BeginDataBinding();
            _orders.Clear();
            _orders.AddRange(response.PurchaseOrders);
            View.OrderGrid.EndDataBinding();
            // The grid gets the total across all pages, not the page's count, so the pager can
            // cover every page.
            View.OrderGrid.TotalRecords = response.TotalRows;
            View.HeaderText(string.Format("{0} ({1})", ViewTextHeaderName, response.TotalRows));
            View.OrderGrid.SelectFirstRow();
            EnableActions();
        }

        private void OnOrderChanged(RecordChangedEventArgs<DorlaBex.Service.Common.DTO.PurchaseOrder> args)
        {
            // Ids of every record in the event; received-item events arrive here as a single
            // Updated record.
            var ids = args.Records.Select(o => o.Id).ToArray();
            if (args.RecordState == RecordState.Deleted)
            {
                // Deleted orders are removed from the current page without a server call.
                _orders.RemoveAll(o => ids.Contains(o.Id));
            }
            else
            {
                // Other states re-read the orders and merge them only when they match the
                // criteria. The incoming RecordState is passed through unchanged.
                var response = Agent.AccountPayableService.FindPurchaseOrderSummary(new FindPurchaseOrderSummaryRequest { PurchaseOrderIds = ids });
                if (response.Success && WithinTheCriteria(response.PurchaseOrders.AsQueryable()))
                    SyncrhonizeList(_orders, response.PurchaseOrders, args.RecordState);
            }
            EnableActions();
        }

        private void OnDelete()
        {
            var selected = View.OrderGrid.SelectedOrder;
            if (selected == null || ApplicationManager.MessageBoxYesNoCancel("Are you sure you want to delete this record?", "Delete Purchase Order") != System.Windows.Forms.DialogResult.Yes)
                return;
            // The delete runs in the manager's Execute callback; the row is removed only when the
            // server reports success.
            ApplicationManager.Manager<IPurchaseOrderManager>().Execute(new DeleteCommand(selected.Id), service =>
            {
                var response = Agent.AccountPayableService.DeletePurchaseOrder(new DeletePurchaseOrderRequest { PurchaseOrderId = selected.Id });
                if (response.Success)
                    _orders.Remove(selected);
                else
                    ApplicationManager.MessageShowWarning(response.Message, "Unable to delete purchase order");
            });
            // The actions are re-evaluated once Execute returns.
            EnableActions();
        }

        private void OnReceiveItem(object sender, EventArgs e)
        {
            var selected = View.OrderGrid.SelectedOrder;
            // The receive screen opens modal with CustomEvent saving. Any ItemReceivedEvent it
            // raises reaches OnOrderChanged through the subscription made in PreparePresenter.
            if (selected != null)
                ApplicationManager.Manager<IReceiveItemManager>().Execute(
                    new EditCommand(new ReceiveItemCommandInfo { UniqueId = selected.Id }, FormModal.True, SavingType.CustomEvent));
        }

        private void OnBillOrder(object sender, EventArgs e)
        {
            var selected = View.OrderGrid.SelectedOrder;
            // Only an explicit No cancels; any other answer goes on to bill the order.
            if (selected == null || ApplicationManager.MessageShowYesNo("Are you sure you want to bill this Purchase Order?", "Qualetec workshop") == System.Windows.Forms.DialogResult.No)
                return;
            // A failed conversion leaves the order listed. On success the order leaves the list
            // and the new supplier invoice opens by its Id.
            var response = Agent.AccountPayableService.ConvertPurchaseOrderToSupplierInvoice(new ConvertPurchaseOrderToSupplierInvoiceRequest { PurchaseOrderId = selected.Id });
            if (!response.Success)
            {
                ApplicationManager.MessageShowWarning(response.Message, "Unable to convert to supplier invoice");
                return;
            }
            _orders.Remove(selected);
            ApplicationManager.Manager<ISupplierInvoiceManager>().Execute(new EditCommand(new SupplierInvoiceCommandInfo { UniqueId = response.SupplierInvoice.Id }));
            EnableActions();
        }

        private void OnSelectionChanged(object sender, EventArgs e)
        {
            EnableActions();
        }

        private void EnableActions()
        {
            // Also guards the null list before PreparePresenter and after Dispose. The selection
            // is read only when rows exist.
            bool any = _orders != null && _orders.Any();
            var selected = any ? View.OrderGrid.SelectedOrder : null;
            // Edit and Delete need only a non-empty list; a missing selection is handled by each
            // action.
            View.AllowEdit = View.AllowDelete = any;
            // as on the order's own screen: billing once received, receiving until received or billed
            View.AllowBillOrder = selected != null && selected.StatusId == 4;
            // Receive also requires the order not to be void.
            View.AllowReceiveItem = selected != null && selected.StatusId != 4 && selected.StatusId != 5 && !selected.IsVoid;
        }

        protected override void Dispose(bool disposing)
        {
            // Detaches all five view handlers and both observer subscriptions, so a disposed
            // presenter gets no more grid or change events.
            if (disposing)
            {
                View.FindPuchaseOrderControl.Search -= OnSearch;
                View.ReceiveItem -= OnReceiveItem;
                View.BillOrder -= OnBillOrder;
                View.OrderGrid.SelectionChanged -= OnSelectionChanged;
                View.OrderGrid.LoadData -= OnLoadData;
                ObserverHelper.GetEvent<RecordChangedEvent<DorlaBex.Service.Common.DTO.PurchaseOrder>>().Unsubscribe(_orderToken);
                ObserverHelper.GetEvent<ItemReceivedEvent>().Unsubscribe(_receivedToken);
                _orders = null;
            }
            base.Dispose(disposing);
        }
    }
}
