/*
 * Drives a paged supplier search screen. A search or a pager or sort change asks the accounts
 * payable service for one page of supplier summaries. The rows are fetched on a pool thread and
 * added to the grid's list on the UI context, until the load ends or Clear is clicked. Supplier
 * record-changed events patch that list in place, and the grid buttons hand the selected supplier
 * to other managers for edits, deletes, orders, invoices, credit notes and payments.
 * PreparePresenter must run first: it creates the list and the Clear observable that every load
 * uses, and Dispose detaches what it attached.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Threading;
using System.Windows.Forms;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.Observer;
using Qualetec.Observer.EventArgs;
using Qualetec.Observer.EventNotification;
using Qualetec.Windows.Common.Commands;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Common.Presenter;
using Qualetec.Windows.Controls;
using Qualetec.Windows.Controls.Button;
using Qualetec.Windows.Controls.Grid;
using Qualetec.Windows.Manager.Contracts;
using Qualetec.Windows.View;
using Qualetec.Windows.View.Supplier;
using TordeMex;

#endregion

namespace Qualetec.Windows.Presenter.Supplier
{
    public class FindSupplierPresenter : SearchPresenter<IFindSupplierView>
    {
        /// <summary>
        /// Token from the supplier record-changed subscription; RemoveEventHandlers needs it to
        /// unsubscribe.
        /// </summary>
        private SubscriptionToken _supplierToken;
        /// <summary>
        /// Id of the last changed supplier. Once set, each later load re-selects that row instead
        /// of the first one, because nothing here clears it.
        /// </summary>
        private Guid? _currentSelectedId;
        /// <summary>
        /// Grid binding source created by the grid. Each load clears it and then fills it in
        /// batches, and Dispose sets it to null.
        /// </summary>
        private AsyncBindingList<SupplierSummary> _suppliers;
        /// <summary>
        /// Subscription of the load in progress; disposing it stops any further batches from
        /// reaching the list.
        /// </summary>
        private IDisposable _observer;
        private IObservable<EventPattern<EventArgs>> _clearClicked;
        /// <summary>
        /// Written on the pool thread while the response is enumerated, then read by
        /// OnLoadSupplierCompleted for the header and the pager total.
        /// </summary>
        private int _totalRows;
        private const int BufferSize = 50;
        /// <summary>
        /// The page size equals the buffer size, so a full page of 50 rows arrives as a single
        /// batch.
        /// </summary>
        private readonly int PageSize = BufferSize;

        public FindSupplierPresenter(IFindSupplierView view)
            : base(view)
        {
        }

        public override void PreparePresenter()
        {
            _suppliers = View.SupplierGrid.CreateSource();
            ViewTextHeaderName = "Manage Supplier";
            View.AllowEdit = false;
            View.AllowDelete = false;
            View.SupplierGrid.SupportPagination = true;
            View.SupplierGrid.PageSize = PageSize;
            View.SupplierGrid.DisplayTotalOutstanding = false;
            // Handlers and the Clear observable are set up before base preparation, since
            // _clearClicked must exist before the first load; Rx TakeUntil rejects a null source.
            AddEventHandlers();
            PrepareObservable();
            base.PreparePresenter();
        }

        protected override void InitializeData()
        {
            base.InitializeData();
            SearchSuppliers();
        }

        /// <summary>
        /// Pager or sort request. Unlike SearchSuppliers it keeps the grid's paging and loads
        /// exactly the page given in e.
        /// </summary>
        private void SupplierGrid_LoadData(object sender, PaginationEventArgs e)
        {
            _suppliers.Clear();
            // The previous load is cancelled so its late batches cannot mix with the new page.
            DisposeObserver();
            OnSearchSuppliers(e);
        }

        private void PrepareObservable()
        {
            // FromEventPattern attaches to Clear only while subscribed, so each load adds its own
            // handler and removes it when that load ends.
            _clearClicked = Observable.FromEventPattern<EventHandler, EventArgs>(
                h => View.SearchSupplier.Clear += h,
                h => View.SearchSupplier.Clear -= h);
        }

        /// <summary>
        /// Joins the filled filters with AndAlso. For example, code "S01", a blank name and
        /// inactive excluded give SupplierCode = S01, AndAlso, IsActive = true; with both fields
        /// blank and inactive included the query is empty.
        /// </summary>
        protected override Query BuildQuery()
        {
            var query = new Query();

            if (!String.IsNullOrWhiteSpace(View.SearchSupplier.SupplierCode))
            {

                query.AddQuery(new TheCriteria<string>(Operator.Equals)
                {
                    Field = "SupplierCode",
                    Value = View.SearchSupplier.SupplierCode
                });
            }

            if (!String.IsNullOrWhiteSpace(View.SearchSupplier.SupplierName))
            {
                // A connector is added only when a criterion already exists, so the query never
                // starts with AndAlso.
                if (query.Count > 0)
                {
                    query.AddQuery(TheCriteria<string>.AndAlso());
                }
                query.AddQuery(new TheCriteria<string>(Operator.Equals)
                {
                    Field = "CompanyName",
                    Value = View.SearchSupplier.SupplierName
                });
            }

            if (!View.SearchSupplier.IncludeInActive)
            {
                if (query.Count > 0)
                {
                    query.AddQuery(TheCriteria<string>.AndAlso());
                }

                query.AddQuery(new TheCriteria<bool>(Operator.Equals)
                {
                    Field = "IsActive",
                    Value = true
                });
            }

            return query;
        }

        /// <summary>
        /// Add, Edit and Delete are handled here; every other button type falls through to the base
        /// presenter.
        /// </summary>
        protected override void OnButtonClick(object sender, ButtonType buttonType)
        {
            switch (buttonType)
            {
                case ButtonType.Add:
                    OnAddSupplier();
                    break;
                case ButtonType.Edit:
                    OnEditSupplier();
                    break;
                case ButtonType.Delete:
                    OnDeleteSupplier();
                    break;
                default:
                    base.OnButtonClick(sender, buttonType);
                    break;
            }
        }

        private void AddEventHandlers()
        {
            View.SearchSupplier.Search += OnSearch;
            View.NewOrder += NewOrder;
            View.NewSupplierInvoice += NewSupplierInvoice;
            View.NewCreditNote += NewCreditNote;
            View.PayPurchaseInvoice += PayPurchaseInvoice;
            View.SupplierGrid.LoadData += SupplierGrid_LoadData;
            // UIThread delivery lets OnSupplierChanged touch the grid directly.
            _supplierToken =
                ObserverHelper.GetEvent<RecordChangedEvent<DorlaBex.Service.Common.DTO.Supplier>>().Subscribe(
                    OnSupplierChanged, ThreadOption.UIThread);
        }

        private void RemoveEventHandlers()
        {
            View.SearchSupplier.Search -= OnSearch;
            View.NewOrder -= NewOrder;
            View.NewSupplierInvoice -= NewSupplierInvoice;
            View.NewCreditNote -= NewCreditNote;
            View.PayPurchaseInvoice -= PayPurchaseInvoice;
            View.SupplierGrid.LoadData -= SupplierGrid_LoadData;
            ObserverHelper.GetEvent<RecordChangedEvent<DorlaBex.Service.Common.DTO.Supplier>>().Unsubscribe(_supplierToken);
        }

        /// <summary>
        /// As an iterator, none of this runs until the sequence is enumerated, which happens on the
        /// Default scheduler once OnSearchSuppliers subscribes. A failed response throws there and
        /// reaches the subscriber's error handler. _totalRows is set before the first row is
        /// yielded.
        /// </summary>
        private IEnumerable<SupplierSummary> GetAllSuppliers(PaginationEventArgs args)
        {
            var request = CreateRequest(args);
            var reponse = Agent.AccountPayableService.FindSupplierSummary(request);

            if (!reponse.Success)
            {
                throw new Exception(reponse.Message);
            }

            _totalRows = reponse.TotalRows;
            foreach (var summary in reponse.Suppliers)
            {
                yield return summary;
            }
        }

        private FindSupplierSummaryRequest CreateRequest(PaginationEventArgs args)
        {
            // A page of 0 is treated as page 1, and args is changed in place. Page 3 with PageSize
            // 50 gives Skip 100 and Take 50.
            if (args.Page == 0)
            {
                args.Page = 1;
            }

            // Filters go to the service as plain fields rather than through BuildQuery.
            return new FindSupplierSummaryRequest
            {
                Paging = new Paging
                {
                    Skip = (args.Page - 1) * args.PageSize,
                    Take = args.PageSize,
                    Descending = (args.SortOrder == SortOrder.Descending),
                    OrderBy = args.SortedMember
                },
                SupplierCode = View.SearchSupplier.SupplierCode,
                SupplierName = View.SearchSupplier.SupplierName,
                IncludeInActive = View.SearchSupplier.IncludeInActive
            };
        }

        private void OnAddSupplier()
        {
            // The busy flag is cleared in finally, so a failing Execute still leaves the
            // application usable.
            try
            {
                ApplicationManager.ApplicationBusy(true);
                ApplicationManager.Manager<ISupplierManager>().Execute(
                    new AddCommand(ApplicationManager.GetFormDisplayMode(View as Form)));
            }
            finally
            {
                ApplicationManager.ApplicationBusy(false);
            }
        }

        private void OnEditSupplier()
        {
            // With no selected row the edit does nothing.
            if (View.SupplierGrid.SelectedSupplier == null)
                return;

            try
            {
                ApplicationManager.ApplicationBusy(true);
                ApplicationManager.Manager<ISupplierManager>().Execute(
                    new EditCommand(new SupplierCommandInfo { UniqueId = View.SupplierGrid.SelectedSupplier.Id }, ApplicationManager.GetFormDisplayMode(View as Form)));
            }
            finally
            {
                ApplicationManager.ApplicationBusy(false);
            }
        }

        private void OnDeleteSupplier()
        {
            var suppSummary = View.SupplierGrid.SelectedSupplier;
            if (suppSummary != null)
            {
                var confirm =
                    ApplicationManager.MessageShowYesNo("Are you sure you want to delete this record?", "Delete Supplier");

                if (confirm == DialogResult.Yes)
                {
                    try
                    {
                        ApplicationManager.ApplicationBusy(true);

                        // The manager receives the delete command together with a callback. That
                        // callback performs the service delete and removes the row locally only
                        // when the delete succeeds.
                        ApplicationManager.Manager<ISupplierManager>().Execute(
                            new DeleteCommand(suppSummary.Id), c =>
                            {
                                var result = Agent.AccountPayableService.DeleteSupplier(
                                    new DeleteSupplierRequest { SupplierId = suppSummary.Id });

                                if (result.Success)
                                {
                                    try
                                    {
                                        // The list change is bracketed by Begin/EndDataBinding,
                                        // with End in finally so the grid is never left in binding
                                        // mode.
                                        View.SupplierGrid.BeginDataBinding();
                                        SyncrhonizeList(_suppliers, new[] { suppSummary }, RecordState.Deleted);
                                    }
                                    finally
                                    {
                                        View.SupplierGrid.EndDataBinding();
                                    }
                                }
                                else
                                {
                                    ApplicationManager.MessageShowWarning(result.Message, "Unable to delete supplier");
                                }
                            });
                    }
                    finally
                    {
                        ApplicationManager.ApplicationBusy(false);
                    }
                }
            }
        }

        private void OnSupplierChanged(RecordChangedEventArgs<DorlaBex.Service.Common.DTO.Supplier> args)
        {

            // Changes outside the current search criteria are ignored, which keeps the list
            // consistent with the filters.
            if (WithinTheCriteria(args.Records.AsQueryable()))
            {
                // Fresh summaries are fetched by id because the event carries full Supplier
                // records, not grid rows.
                var summary = GetSuppliertSummary(args.Records);
                _currentSelectedId = args.Records.FirstOrDefault().Id;

                View.SupplierGrid.BeginDataBinding();
                SyncrhonizeList(_suppliers, summary, args.RecordState);
                View.SupplierGrid.EndDataBinding();
                // The first changed record is selected after binding ends, so the grid can already
                // find the row.
                View.SupplierGrid.CurrentRow = _currentSelectedId.Value;


                // If a delete empties the list, edit, delete and the four supplier actions are all
                // disabled.
                var anySupplier = _suppliers.Any();
                View.AllowEdit = anySupplier;
                View.AllowDelete = anySupplier;
                SetupCommandActions(anySupplier);
            }
        }

        /// <summary>
        /// On failure the user is warned and an empty array is returned, so the synchronisation
        /// that follows changes nothing.
        /// </summary>
        private SupplierSummary[] GetSuppliertSummary(IList<DorlaBex.Service.Common.DTO.Supplier> suppliers)
        {
            var response = Agent.AccountPayableService.FindSupplierSummary(
                new FindSupplierSummaryRequest { SupplierIds = suppliers.Select(c => c.Id).ToArray() });
            if (!response.Success)
            {
                ApplicationManager.MessageShowWarning(response.Message, "Unable to load suppliers");
                return new SupplierSummary[0];
            }
            return response.Suppliers;
        }

        private void OnSearch(object sender, EventArgs e)
        {
            SearchSuppliers();
        }

        /// <summary>
        /// A new search clears the list, returns the pager to its first page and cancels any
        /// running load. It then requests page 1 using the grid's current sort.
        /// </summary>
        private void SearchSuppliers()
        {
            _suppliers.Clear();
            View.SupplierGrid.ResetPaging();
            DisposeObserver();

            OnSearchSuppliers(new PaginationEventArgs(1, PageSize)
            {
                SortOrder = View.SupplierGrid.SortOrder,
                SortedMember = View.SupplierGrid.SortedMember,
            });
        }

        private void OnSearchSuppliers(PaginationEventArgs args)
        {
            // Rows are enumerated on a pool thread and the stream stops early when Clear is
            // clicked. Rows are grouped into batches of 50 and each batch is posted to the context
            // captured here (the UI thread when called from the UI) before being added to the
            // list. An error shows a warning and skips OnLoadSupplierCompleted; normal completion,
            // including a stop by Clear, calls it with the rows added so far.
            _observer = GetAllSuppliers(args)
                .ToObservable(Scheduler.Default)
                .TakeUntil(_clearClicked)
                .Buffer(BufferSize)
                .ObserveOn(SynchronizationContext.Current)
                .Finally(() => { })
                .Subscribe(data =>
                {
                    _suppliers.AddRange(data);
                },
                    ex =>
                    {
                        ApplicationManager.MessageShowWarning(ex.Message, "Unable to load suppliers");
                    },
                    OnLoadSupplierCompleted);
        }

        /// <summary>
        /// Opens a modeless credit note for the selected supplier, with the supplier locked.
        /// </summary>
        private void NewCreditNote(object sender, EventArgs e)
        {
            var summary = View.SupplierGrid.SelectedSupplier;
            if (summary != null)
            {
                try
                {
                    ApplicationManager.ApplicationBusy(true);
                    ApplicationManager.Manager<ISupplierInvoiceManager>().Execute(new AddCommand(SavingType.Database, FormModal.Modeless, new SupplierInvoiceCommandInfo
                    {
                        AllowEditSupplier = false,
                        SupplierId = summary.Id,
                        InvoiceType = InvoiceType.CreditNote
                    }));
                }
                finally
                {
                    ApplicationManager.ApplicationBusy(false);
                }
            }
        }

        /// <summary>
        /// Opens a modeless payment for the selected supplier's purchase invoices.
        /// </summary>
        private void PayPurchaseInvoice(object sender, EventArgs e)
        {
            var summary = View.SupplierGrid.SelectedSupplier;
            if (summary != null)
            {
                try
                {
                    ApplicationManager.ApplicationBusy(true);
                    ApplicationManager.Manager<IPaySupplierInvoiceManager>().Execute(
                        new AddCommand(SavingType.Database, FormModal.Modeless, new PaymentCommandInfo { EntityId = summary.Id }));
                }
                finally
                {
                    ApplicationManager.ApplicationBusy(false);
                }
            }
        }

        private void NewSupplierInvoice(object sender, EventArgs e)
        {
            var summary = View.SupplierGrid.SelectedSupplier;
            if (summary == null)
                return;

            try
            {
                ApplicationManager.ApplicationBusy(true);

                // Same as NewCreditNote except InvoiceType is left at its default.
                ApplicationManager.Manager<ISupplierInvoiceManager>().Execute(new AddCommand(SavingType.Database, FormModal.Modeless,
                   new SupplierInvoiceCommandInfo
                    {
                        AllowEditSupplier = false,
                        SupplierId = summary.Id,
                    }));
            }
            finally
            {
                ApplicationManager.ApplicationBusy(false);
            }
        }

        private void NewOrder(object sender, EventArgs e)
        {
            var summary = View.SupplierGrid.SelectedSupplier;
            if (summary == null)
                return;

            try
            {
                ApplicationManager.ApplicationBusy(true);

                // The new purchase order is tied to the selected supplier, which cannot be changed
                // in that form.
                ApplicationManager.Manager<IPurchaseOrderManager>().Execute(new AddCommand(SavingType.Database, FormModal.Modeless,
                    new PurchaseOrderCommandInfo
                    {
                        AllowEditSupplier = false,
                        SupplierId = summary.Id
                    }));
            }
            finally
            {
                ApplicationManager.ApplicationBusy(false);
            }
        }

        private void OnLoadSupplierCompleted()
        {
            if (_suppliers == null)
                return;   // the screen closed while a load ran: closing ends the load, on a pool thread, after Dispose
            // With 120 matching rows the header reads "Manage Supplier (120)", since _totalRows is
            // the service's total, not the page count.
            View.HeaderText(String.Format("{0} ({1})", ViewTextHeaderName, _totalRows));
            var anySupplier = _suppliers.Any();
            View.AllowEdit = anySupplier;
            View.AllowDelete = anySupplier;
            SetupCommandActions(anySupplier);

            // A remembered changed record takes precedence over the first row.
            if (_currentSelectedId.HasValue)
            {
                View.SupplierGrid.CurrentRow = _currentSelectedId.Value;
            }
            else
            {
                View.SupplierGrid.SelectFirstRow();
            }

            // The pager receives the total so it can compute the page count.
            View.SupplierGrid.TotalRecords = _totalRows;
            View.SupplierGrid.EndDataBinding();
        }

        /// <summary>
        /// The four supplier actions are always enabled or disabled together.
        /// </summary>
        private void SetupCommandActions(bool allow)
        {
            View.AllowNewOrder = allow;
            View.AllowNewSupplierInvoice = allow;
            View.AllowNewCreditNote = allow;
            View.AllowPayPurchaseInvoice = allow;
        }

        private void DisplayTotalOutstandingBalance()
        {
            // Sums Balance over the rows held in the list, which is the loaded page only.
            View.SupplierGrid.TotalOutstandingBalance = _suppliers.Sum(c => c.Balance);
        }

        private void DisposeObserver()
        {
            if (_observer != null)
            {
                _observer.Dispose();
                // Set to null so repeated calls, such as a search followed by Dispose, do nothing.
                _observer = null;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Detaching events first stops new loads and record changes from arriving while
                // the rest is torn down.
                RemoveEventHandlers();
                DisposeObserver();
                _supplierToken = null;
                // A null list is the signal OnLoadSupplierCompleted checks before touching the
                // view.
                _suppliers = null;
                _clearClicked = null;
            }
            base.Dispose(disposing);
        }
    }

}
