/*
 * Drives a paged, searchable list of quote summaries and the screen's add, edit, delete, accept,
 * reject and duplicate actions. A search builds a paging request from the find control and calls
 * the accounts-receivable service. The returned rows are streamed through a Reactive pipeline that
 * adds them to the grid's bound list in batches on a background scheduler. When the load
 * completes, the header, button states and selection are updated. Quote change notifications from
 * the observer bus re-query the affected summaries and merge them into the list when they match
 * the current filter. PreparePresenter creates the list and wires the handlers that use it, and
 * Dispose unwires them and nulls the list.
 */
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.DorlaBex.Service.Contracts;
using Qualetec.Observer;
using Qualetec.Windows.Commands;
using System;
using System.Collections.Generic;
using System.Linq;
using Qualetec.Windows.Common.Commands;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Common.Presenter;
using Qualetec.Windows.Controls;
using Qualetec.Windows.Controls.Button;
using Qualetec.Windows.Controls.Grid;
using Result = System.Windows.Forms.DialogResult;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.View.Quote;
using Qualetec.Windows.Common.Events;
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Manager.Contracts;
using Qualetec.Windows.View;
using Qualetec.Windows.Args;
using System.Linq.Dynamic;
using Qualetec.Windows.View.Invoice;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using Qualetec.Observer.EventNotification;
using Qualetec.Observer.EventArgs;
using System.Data;
using System.Windows.Forms;
using Qualetec.Windows.Common;

namespace Qualetec.Windows.Presenter.Quote
{
    using WorkOrder = Qualetec.DorlaBex.Service.Common.DTO.WorkOrder;
    public class ManageQuotePresenter : SearchPresenter<IManageQuoteView>
    {
        private QuoteCommandInfo commandInfo;
        /// <summary>
        /// Bound list created by the grid in PreparePresenter. It is cleared before each load,
        /// filled batch by batch, edited in place by change notifications and deletes, and set to
        /// null in Dispose.
        /// </summary>
        private AsyncBindingList<QuoteSummary> _quotes;
        /// <summary>
        /// Token for the bus subscription to quote change events, kept so RemoveEventHandlers can
        /// unsubscribe the same handler.
        /// </summary>
        private SubscriptionToken _quoteToken;
        /// <summary>
        /// Id to reselect when a load completes, set by OnQuoteChanged. While it is null,
        /// completion selects the first row instead.
        /// </summary>
        private Guid? _currentSelectedId = null;
        /// <summary>
        /// TotalRows from the last search response, shown in the header and given to the grid
        /// pager. A successful delete lowers it by one.
        /// </summary>
        private int _totalRows = 0;
        /// <summary>
        /// Subscription for the load in progress. It is disposed before every new load so that
        /// batches from an older page or search stop arriving.
        /// </summary>
        private IDisposable _observable;
        /// <summary>
        /// Rows per batch handed to the list. Pages also hold 50 rows, so a full page of 50 arrives
        /// as one batch.
        /// </summary>
        private const int BufferSize = 50;
        /// <summary>
        /// Stream of Clear clicks on the find control. It is used through TakeUntil to end a
        /// running load early.
        /// </summary>
        private IObservable<EventPattern<EventArgs>> _clearClicked;
        /// <summary>
        /// Rows requested per page. Page 3 becomes Skip 100, Take 50 in CreateRequest.
        /// </summary>
        private readonly int PageSize = 50;

        public ManageQuotePresenter(IManageQuoteView view, QuoteCommandInfo commandInfo)
            : base(view)
        {
            this.commandInfo = commandInfo;
        }

        /// <summary>
        /// The list and the pagination settings are set up before AddEventHandlers, because the
        /// grid and bus handlers use _quotes as soon as they fire.
        /// </summary>
        public override void PreparePresenter()
        {
            _quotes = View.QuoteGrid.CreateSource();
            View.AllowEdit = false;
            View.AllowDelete = false;
            ViewTextHeaderName = "Manage Quotes";
            View.QuoteGrid.SupportPagination = true;
            View.QuoteGrid.PageSize = PageSize;
            AddEventHandlers();
            PrepareObservable();
            base.PreparePresenter();
        }

        private void PrepareObservable()
        {
            // FromEventPattern is lazy: the Clear handler is attached only while a load's
            // TakeUntil is subscribed, and it is removed when that load ends or is disposed.
            _clearClicked = Observable.FromEventPattern<EventHandler, EventArgs>(h => { View.FindQuoteControl.Clear += h; }, h => { View.FindQuoteControl.Clear -= h; });
        }

        protected override void InitializeData()
        {
            base.InitializeData();
            // Runs the first search, page 1 with the grid's current sort, once the base data is
            // initialised.
            SearchQuotes();
        }

        #region Event Handler

        /// <summary>
        /// Handles page or sort changes from the grid. ResetPaging is not called here, so the grid
        /// keeps the page it asked for, and the pending load is cancelled before the requested page
        /// is fetched.
        /// </summary>
        private void QuoteGrid_LoadData(object sender, PaginationEventArgs e)
        {
            _quotes.Clear();
            DisposeObservable();
            OnSearchQuotes(e);
        }

        /// <summary>
        /// Answers the view's requests for named values. Any other property name leaves args.Value
        /// as it was.
        /// </summary>
        private void View_GetingCustomProperty(CustomPropertyEventArgs args)
        {
            switch (args.PropertyName)
            {
                case "EmailToAddress":
                    args.Value = GetEmailForSelectedQuote();
                    break;
                case "ObjectId":
                    args.Value = GetSelectedQuoteId();
                    break;
            }
        }

        /// <summary>
        /// Looks up the customer named in QuoteTo, so the address belongs to the quote-to customer.
        /// The service call runs synchronously, and the method returns null when no row is
        /// selected.
        /// </summary>
        string GetEmailForSelectedQuote()
        {
            var selectedQuote = View.QuoteGrid.SelectedQuote;
            if (selectedQuote != null)
            {
                var customer = Agent.AccountReceivableService.FindCustomer(new DorlaBex.Service.Common.Request.FindCustomerRequest { CustomerId = selectedQuote.QuoteTo }).Customers.FirstOrDefault();
                return customer.Email;
            }
            return null;
        }

        Guid? GetSelectedQuoteId()
        {
            var selectedQuote = View.QuoteGrid.SelectedQuote;
            if (selectedQuote != null)
            {
                return selectedQuote.Id;
            }
            return null;
        }

        #region Search Quote

        /// <summary>
        /// Starts a fresh search. BeginDataBinding here is paired with EndDataBinding in
        /// OnLoadQuoteCompleted, and paging goes back to page 1.
        /// </summary>
        private void SearchQuotes()
        {
            _quotes.Clear();
            View.QuoteGrid.BeginDataBinding();
            View.QuoteGrid.ResetPaging();
            DisposeObservable();
            OnSearchQuotes(new PaginationEventArgs(1, PageSize) { SortOrder = View.QuoteGrid.SortOrder, SortedMember = View.QuoteGrid.SortedMember });
        }

        private void OnSearchQuotes(PaginationEventArgs args)
        {
            // GetAllQuotes is an iterator, so the service call runs when ToObservable enumerates
            // it on the thread pool rather than on the caller's thread. An exception raised there,
            // including a failed response, reaches the error handler, and after an error the
            // completion handler does not run. A Clear click completes the stream normally, so
            // OnLoadQuoteCompleted still runs with the rows received so far.
            _observable = GetAllQuotes(args).ToObservable(Scheduler.Default).TakeUntil(_clearClicked).Buffer(BufferSize).ObserveOn(Scheduler.Default).Finally(() =>
            {
            }).Subscribe(
                loadedData =>
                {//Invoked when success;
                    // Each batch holds up to BufferSize summaries. The last one may be shorter, or
                    // empty when nothing was returned.
                    _quotes.AddRange(loadedData);
                },
                ex =>
                {
                    //Invoked when error;
                    ApplicationManager.MessageShowWarning(ex.Message, "Unable to load quotes");
                },
                () =>
                {
                    OnLoadQuoteCompleted();
                });
        }

        #endregion Search Quote

        /// <summary>
        /// Routes add, edit and delete to this presenter's handlers. Every other button goes to the
        /// base presenter.
        /// </summary>
        protected override void OnButtonClick(object sender, ButtonType buttonType)
        {
            switch (buttonType)
            {
                case ButtonType.AddButtonClick:
                    OnAddQuote();
                    break;

                case ButtonType.EditButtonClick:
                    OnEditQuote();
                    break;

                case ButtonType.DeleteButtonClick:
                    OnDeleteQuote();
                    break;

                default:
                    base.OnButtonClick(sender, buttonType);
                    break;
            }
        }

        /// <summary>
        /// Builds a dynamic filter from the find control. Text fields match with Contains and ids
        /// with Equal, and blank text or empty ids add no criterion. Status and dates are not part
        /// of this query, unlike the request built in CreateRequest.
        /// </summary>
        protected override System.Linq.Dynamic.Query BuildQuery()
        {
            var query = new System.Linq.Dynamic.Query();
            var criterias = new List<System.Linq.Dynamic.Criteria>();
            if (!string.IsNullOrWhiteSpace(View.FindQuoteControl.QuoteNumber))
            {
                criterias.Add(new System.Linq.Dynamic.TheCriteria<string>(Operator.Contains) { Field = "QuoteNumber", Value = View.FindQuoteControl.QuoteNumber });
            }
            // A null CustomerId becomes Guid.Empty here and is skipped, so .Value is read only
            // when a value is present. The QuoteTo check below works the same way.
            if (!View.FindQuoteControl.CustomerId.GetValueOrDefault().Equals(Guid.Empty))
            {
                criterias.Add(new System.Linq.Dynamic.TheCriteria<Guid>(Operator.Equal) { Field = "CustomerId", Value = View.FindQuoteControl.CustomerId.Value });
            }
            if (!View.FindQuoteControl.QuoteTo.GetValueOrDefault().Equals(Guid.Empty))
            {
                criterias.Add(new System.Linq.Dynamic.TheCriteria<Guid>(Operator.Equal) { Field = "QuoteTo", Value = View.FindQuoteControl.QuoteTo.Value });
            }
            if (!string.IsNullOrWhiteSpace(View.FindQuoteControl.VehiclePlateNumber))
            {
                criterias.Add(new System.Linq.Dynamic.TheCriteria<string>(Operator.Contains) { Field = "VehiclePlateNumber", Value = View.FindQuoteControl.VehiclePlateNumber });
            }
            Utilities.BuildCriterias(query, criterias);
            return query;
        }

        #endregion Event Handler

        #region Methods

        /// <summary>
        /// The bus subscription asks for ThreadOption.UserInterface, so OnQuoteChanged can touch
        /// the grid directly.
        /// </summary>
        private void AddEventHandlers()
        {
            View.FindQuoteControl.Search += FindQuoteControl_Search;
            View.AcceptQuote += AcceptCustomerQuote;
            View.RejectQuote += RejectCustomerQuote;
            View.Duplicate += View_Duplicate;
            View.QuoteGrid.SelectionChanged += QuoteGrid_SelectionChanged;
            View.QuoteGrid.LoadData += QuoteGrid_LoadData;
            View.GetingCustomProperty += View_GetingCustomProperty;
            _quoteToken = ObserverHelper.GetEvent<RecordChangedEvent<DorlaBex.Service.Common.DTO.Quote>>().Subscribe(OnQuoteChanged, ThreadOption.UserInterface);
        }

        /// <summary>
        /// Mirrors AddEventHandlers one for one, so each handler attached there is detached here.
        /// </summary>
        private void RemoveEventHandlers()
        {
            View.FindQuoteControl.Search -= FindQuoteControl_Search;
            View.AcceptQuote -= AcceptCustomerQuote;
            View.RejectQuote -= RejectCustomerQuote;
            View.Duplicate -= View_Duplicate;
            View.QuoteGrid.SelectionChanged -= QuoteGrid_SelectionChanged;
            View.QuoteGrid.LoadData -= QuoteGrid_LoadData;
            View.GetingCustomProperty -= View_GetingCustomProperty;
            ObserverHelper.GetEvent<RecordChangedEvent<DorlaBex.Service.Common.DTO.Quote>>().Unsubscribe(_quoteToken);
        }

        private void FindQuoteControl_Search(object sender, EventArgs e)
        {
            SearchQuotes();
        }

        /// <summary>
        /// Nothing runs until the sequence is enumerated. _totalRows is set before any row is
        /// yielded, so it is current by the time completion reads it.
        /// </summary>
        private IEnumerable<QuoteSummary> GetAllQuotes(PaginationEventArgs args)
        {
            var request = CreateRequest(args);

            var response = Agent.AccountReceivableService.FindQuoteSummary(request);
            if (!response.Success)
            {
                throw new Exception(response.Message);
            }
            _totalRows = response.TotalRows;
            foreach (var quote in response.Quotes)
            {
                yield return quote;
            }
        }

        /// <summary>
        /// Page 0 is normalised to 1 on the args themselves. Page 2 with size 50 gives Skip 50,
        /// Take 50. A status of null or 0 is sent as null, and Descending is true only for a
        /// descending sort order.
        /// </summary>
        private FindQuoteSummaryRequest CreateRequest(PaginationEventArgs args)
        {
            var statusId = View.FindQuoteControl.StatusId;

            if (args.Page == 0)
                args.Page = 1;

            return new FindQuoteSummaryRequest
                {
                    Paging = new Paging { Skip = (args.Page - 1) * args.PageSize, Take = args.PageSize, Descending = args.SortOrder == SortOrder.Descending, OrderBy = args.SortedMember },
                    QuoteNumber = View.FindQuoteControl.QuoteNumber,
                    CustomerId = View.FindQuoteControl.CustomerId.GetValueOrDefault(),
                    QuoteTo = View.FindQuoteControl.QuoteTo.GetValueOrDefault(),
                    VehiclePlateNumber = View.FindQuoteControl.VehiclePlateNumber,
                    StatusId = statusId.GetValueOrDefault() == 0 ? (int?)null : View.FindQuoteControl.StatusId,
                    FilterDateType = View.FindQuoteControl.DateTypeFilter
                    ,
                    DatePeriod = View.FindQuoteControl.Period,
                    StartDate = View.FindQuoteControl.StartDate,
                    EndDate = View.FindQuoteControl.EndDate,
                };
        }

        /// <summary>
        /// Finishes a load or a delete. The header shows the total, for example "Manage Quotes
        /// (137)". Edit, delete and duplicate are enabled only when the list has rows. The
        /// remembered id is reselected, otherwise the first row is selected, and the binding opened
        /// by SearchQuotes is closed.
        /// </summary>
        private void OnLoadQuoteCompleted()
        {
            if (_quotes == null)
                return;   // the screen closed while a load ran: closing ends the load, on a pool thread, after Dispose
            View.HeaderText(string.Format("{0} ({1})", ViewTextHeaderName, _totalRows));
            View.AllowEdit = View.AllowDelete = _quotes.Any();
            View.AllowDuplicate = _quotes.Any();
            if (_currentSelectedId.HasValue)
            {
                View.QuoteGrid.CurrentRow = _currentSelectedId.Value;
            }
            else
            {
                View.QuoteGrid.SelectFirstRow();
            }
            View.QuoteGrid.TotalRecords = _totalRows;
            View.QuoteGrid.EndDataBinding();
        }

        /// <summary>
        /// Re-fetches summaries for the changed ids and applies the change only if they match the
        /// current filter. The first record's id is remembered for reselection after the list is
        /// synchronised according to RecordState.
        /// </summary>
        private void OnQuoteChanged(RecordChangedEventArgs<DorlaBex.Service.Common.DTO.Quote> args)
        {
            var quoteSummaries = GetQuoteSummaries(args.Records);
            if (WithinTheCriteria(quoteSummaries.AsQueryable()))
            {
                // Keeping this id also makes later loads reselect this quote instead of the first
                // row.
                _currentSelectedId = args.Records.FirstOrDefault().Id;
                View.QuoteGrid.BeginDataBinding();
                SyncrhonizeList(_quotes, quoteSummaries, args.RecordState);
                View.QuoteGrid.EndDataBinding();
                View.QuoteGrid.CurrentRow = _currentSelectedId.Value;
                View.AllowEdit = _quotes.Any();
                View.AllowDelete = _quotes.Any();
            }
        }

        #region Order Specific

        /// <summary>
        /// The vehicle picker runs before the busy flag is set. When a vehicle is chosen, its
        /// client and id prefill the new quote, and finally clears the busy flag even if the add
        /// command throws.
        /// </summary>
        private void OnAddQuote()
        {
            try
            {
                var vehicle = GetVehicle();
                ApplicationManager.ApplicationBusy(true);
                var quoteCommandInfo = new QuoteCommandInfo();
                if (vehicle != null)
                {
                    quoteCommandInfo.CustomerId = vehicle.ClientId;
                    quoteCommandInfo.VehicleId = vehicle.Id;
                }
                ApplicationManager.Manager<IQuoteManager>().Execute(new AddCommand(SavingType.Normal, ApplicationManager.GetFormDisplayMode(this.View as Form), quoteCommandInfo));
            }
            finally
            {
                ApplicationManager.ApplicationBusy(false);
            }
        }

        private void OnEditQuote()
        {
            // With no row selected, this returns before the busy flag is touched.
            if (View.QuoteGrid.SelectedQuote == null)
                return;

            try
            {
                ApplicationManager.ApplicationBusy(true);
                ApplicationManager.Manager<IQuoteManager>().Execute(
                            new EditCommand(new QuoteCommandInfo { UniqueId = View.QuoteGrid.SelectedQuote.Id }, ApplicationManager.GetFormDisplayMode(this.View as Form)));
            }
            finally
            {
                ApplicationManager.ApplicationBusy(false);
            }
        }

        /// <summary>
        /// The confirmation and the service delete run inside the callback passed with the delete
        /// command, and that callback's Agent parameter hides the presenter's Agent. On success the
        /// row is removed locally and the total reduced without reloading. OnLoadQuoteCompleted
        /// then refreshes the header, buttons and selection.
        /// </summary>
        private void OnDeleteQuote()
        {
            try
            {
                ApplicationManager.ApplicationBusy(true);
                var selected = View.QuoteGrid.SelectedQuote;
                if (selected != null)
                {
                    ApplicationManager.Manager<IQuoteManager>().Execute(new DeleteCommand(selected.Id), Agent =>
                    {
                        if (ApplicationManager.MessageShowYesNo("Are you sure you want to delete this record?", "Delete Quote") == DialogResult.Yes)
                        {
                            var response = Agent.AccountReceivableService.DeleteQuote(new DeleteQuoteRequest { QuoteId = selected.Id });
                            if (response.Success)
                            {
                                try
                                {
                                    View.QuoteGrid.BeginDataBinding();
                                    SyncrhonizeList(_quotes, new QuoteSummary[] { selected }, RecordState.DELETE);
                                    // Clamped so a total already at 0 stays 0 rather than going
                                    // negative.
                                    _totalRows = Math.Max(0, _totalRows - 1);
                                }
                                finally
                                {
                                    View.QuoteGrid.EndDataBinding();
                                    OnLoadQuoteCompleted();
                                }
                            }
                            else
                            {
                                ApplicationManager.MessageShowWarning(response.Message, "Unable to delete quote");
                            }
                        }
                    });
                }
            }
            finally
            {
                ApplicationManager.ApplicationBusy(false);
            }
        }

        /// <summary>
        /// Uses only each quote's Id, in one request without paging. Callers can therefore pass
        /// quotes that carry nothing but an Id.
        /// </summary>
        private QuoteSummary[] GetQuoteSummaries(IList<DorlaBex.Service.Common.DTO.Quote> quotes)
        {
            return Agent.AccountReceivableService.FindQuoteSummary(new FindQuoteSummaryRequest { QuoteIds = quotes.Select(q => q.Id).ToArray() }).Quotes;
        }

        #endregion Order Specific

        #region Quote Specific

        private void QuoteGrid_SelectionChanged(object sender, EventArgs e)
        {
            OnRecordSelectionChanged();
        }

        /// <summary>
        /// Accept and reject are enabled only for a selected quote whose StatusId is 1.
        /// </summary>
        private void OnRecordSelectionChanged()
        {
            var selectedQuote = View.QuoteGrid.SelectedQuote;
            if (selectedQuote != null)
            {
                View.AllowAcceptQuote = (selectedQuote.StatusId == 1);
                View.AllowRejectQuote = (selectedQuote.StatusId == 1);
            }
            else
            {
                View.AllowAcceptQuote = false;
                View.AllowRejectQuote = false;
            }
        }

        /// <summary>
        /// Asks for confirmation before any busy state is set. On success the row is refreshed as a
        /// modified record and a reject event is published, then the button states are re-evaluated
        /// for the new status.
        /// </summary>
        private void RejectCustomerQuote(object sender, EventArgs e)
        {
            if (ApplicationManager.MessageShowYesNo("Are you sure you want to reject this quote ?", "Qualetec workshop") == DialogResult.No)
            {
                return;
            }
            try
            {
                var quote = View.QuoteGrid.SelectedQuote;
                ApplicationManager.ApplicationBusy(true);
                var response = Agent.AccountReceivableService.RejectQuote(new RejectQuoteRequest { QuoteId = quote.Id });
                if (!response.Success)
                {
                    ApplicationManager.MessageShowWarning(response.Message, "Unable to reject quote");
                    return;
                }
                OnQuoteRejected(response.Quote);
                OnRecordSelectionChanged();
            }
            finally { ApplicationManager.ApplicationBusy(false); }
        }

        /// <summary>
        /// On success, hands the created work order and the selected summary to OnQuoteAccepted. A
        /// failed response shows a warning and leaves the list untouched.
        /// </summary>
        private void AcceptCustomerQuote(object sender, EventArgs e)
        {
            try
            {
                if (ApplicationManager.MessageShowYesNo("Are you sure you want to accept this quote ?", "Qualetec workshop") == DialogResult.No)
                {
                    return;
                }
                var quote = View.QuoteGrid.SelectedQuote;
                ApplicationManager.ApplicationBusy(true);
                var response = Agent.AccountReceivableService.AcceptQuote(new AcceptQuoteRequest { QuoteId = quote.Id });
                if (!response.Success)
                {
                    ApplicationManager.MessageShowWarning(response.Message, "Unable to accept quote");
                    return;
                }
                OnQuoteAccepted(response.WorkOrder, quote);
            }
            finally { ApplicationManager.ApplicationBusy(false); }
        }

        private void View_Duplicate(object sender, EventArgs e)
        {
            CommonActionHelper.DuplicateQuote(View.QuoteGrid.SelectedQuote.Id);
        }

        /// <summary>
        /// Opens the work order editor first. It then removes the quote from this list as a delete,
        /// and publishes the accept event and a work-order-added event for other listeners.
        /// </summary>
        private void OnQuoteAccepted(WorkOrder workOrder, QuoteSummary quote)
        {
            ApplicationManager.Manager<IWorkOrderManager>().Execute(new EditCommand(new WorkOrderCommandInfo { UniqueId = workOrder.Id }));
            OnQuoteChanged(new RecordChangedEventArgs<DorlaBex.Service.Common.DTO.Quote>(new[] { new DorlaBex.Service.Common.DTO.Quote { Id = quote.Id } }, RecordState.DELETE));
            ObserverHelper.GetEvent<AcceptQuoteEvent>().Publish(new AcceptQuoteEventArgs(new DorlaBex.Service.Common.DTO.Quote { Id = quote.Id }));
            ObserverHelper.GetEvent<RecordChangedEvent<WorkOrder>>().Publish(new RecordChangedEventArgs<WorkOrder>(new[] { workOrder }, RecordState.ADD));
        }

        /// <summary>
        /// The quote is refreshed as a modify, so it stays in the list if it still matches the
        /// filter, before the reject event is published with the service's returned quote.
        /// </summary>
        private void OnQuoteRejected(DorlaBex.Service.Common.DTO.Quote quote)
        {
            OnQuoteChanged(new RecordChangedEventArgs<DorlaBex.Service.Common.DTO.Quote>(new[] { new DorlaBex.Service.Common.DTO.Quote { Id = quote.Id } }, RecordState.MODIFY));
            ObserverHelper.GetEvent<RejectQuoteEvent>().Publish(new RejectQuoteEventArgs(quote));
        }

        #endregion Quote Specific

        #region Methods

        /// <summary>
        /// Shows the vehicle selection and returns the value it chose. OnAddQuote treats a null
        /// result as no vehicle.
        /// </summary>
        private VehicleSummary GetVehicle()
        {
            var command = new SelectCommand<VehicleSummary>();
            ApplicationManager.Manager<IVehicleManager>().Select(command);
            return command.SelectedValue;
        }

        /// <summary>
        /// Can be called repeatedly: the field is cleared after disposal, so a second call does
        /// nothing.
        /// </summary>
        private void DisposeObservable()
        {
            if (_observable != null) { _observable.Dispose(); _observable = null; }
        }

        #endregion Methods

        #region Dispose Pattern

        /// <summary>
        /// Unwires the view and bus handlers and cancels any running load before nulling _quotes. A
        /// load that completes afterwards sees the null list and returns early.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                RemoveEventHandlers();
                DisposeObservable();
                commandInfo = null;
                _quotes = null;
                _quoteToken = null;
                _clearClicked = null;
            }
            base.Dispose(disposing);
        }

        #endregion Dispose Pattern

        #endregion Methods
    }
}
