/*
 * Drives a template-management screen that lists quote, work order and invoice templates in three
 * grids, one per tab. A search loads full rows only for the active tab, while the other two tabs
 * fetch just their totals. Each load pages through the service on a background scheduler and is
 * fed back to the UI thread in batches. Add, edit and delete are routed by the active tab to the
 * template manager. Deletions and external edits arrive through record-changed events, and the
 * presenter patches its lists and counters from them. Event wiring happens in PreparePresenter and
 * is undone in Dispose.
 */
namespace Qualetec.Windows.Presenter.Template
{
    using ApplicationSession = Qualetec.Windows.Common.ApplicationSession;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Dynamic;
    using System.Reactive.Concurrency;
    using System.Reactive.Linq;
    using System.Windows.Forms;
    using DorlaBex.Proxy;
    using DorlaBex.Service.Common.DTO;
    using DorlaBex.Service.Common.Request;
    using Qualetec.Windows.Commands;
    using Qualetec.Windows.Common.CommandInfos;
    using Common.Commands;
    using Common.Presenter;
    using Manager.Contracts;
    using DorlaBex.Service.Common.Response;
    using Observer;
    using Observer.EventArgs;
    using Observer.EventNotification;
    using View.Template;
    using DorlaBex.Service.Contracts;
    using Windows.Forms;
    using Interfaces;
    using Presentation.CustomerVehicle.Forms;
    using Common.Manager;
    using Common;
    using Controls.Button;
    using Controls;
    using View;
    using Windows.Common;

    /// <summary>
    /// Presenter over IManageTemplateView; the search-presenter base supplies the View, filtering
    /// and list synchronisation that the change handlers rely on.
    /// </summary>
    public class SearchTemplatePresenter : SearchPresenter<IManageTemplateView>
    {
        private Command command;
        private CommandTemplateInfo commandInfo;
        /// <summary>
        /// Binding sources created by each grid in PreparePresenter; searches clear and refill
        /// them, and change events patch them in place.
        /// </summary>
        private AsyncBindingList<QuoteTemplate> _quoteTemplates;
        private AsyncBindingList<WorkOrderTemplate> _workOrderTemplates;
        private AsyncBindingList<InvoiceTemplate> _invoiceTemplates;
        /// <summary>
        /// Live Rx subscriptions for the loads in progress, one per tab; each one is disposed
        /// before a new search of that kind starts.
        /// </summary>
        private IDisposable _quoteObservable;
        private IDisposable _woObservable;
        private IDisposable _invObservable;

        /// <summary>
        /// Total row counts reported by the service during the last load; the iterators write them
        /// and the completion handlers read them for the tab counters.
        /// </summary>
        private int _totalQuoteRows;
        private int _totalWorkOrderRows;
        private int _totalInvoiceRows;
        /// <summary>
        /// Id to reselect after a reload or change; shared by all three grids and set only by the
        /// record-changed handlers.
        /// </summary>
        private Guid? _currentSelectedId;

        /// <summary>
        /// Tokens returned when subscribing to the record-changed events, kept so Dispose can
        /// unsubscribe the same handlers.
        /// </summary>
        private SubscriptionToken _quoteTemplateToken;
        private SubscriptionToken _workOrderTemplateToken;
        private SubscriptionToken _invoiceTemplateToken;
        /// <summary>
        /// True once a search has run and false after Clear; while true, switching tabs reruns the
        /// search.
        /// </summary>
        private bool _onSearch;

        /// <summary>
        /// The view is taken from the command's form with an "as" cast, so a form that is not an
        /// IManageTemplateView reaches the base as null.
        /// </summary>
        public SearchTemplatePresenter(Command command, CommandTemplateInfo commandInfo)
            : base(command.FormBuilder.Form as IManageTemplateView)
        {
            this.command = command;
            this.commandInfo = commandInfo;
        }

        /// <summary>
        /// Binds grid sources, locks editing until data arrives, applies the requested tab and
        /// wires events, then hands over to the base preparation.
        /// </summary>
        public override void PreparePresenter()
        {
            // The sources must exist before any search or change event, because both write
            // straight into these lists.
            _quoteTemplates = View.QuoteTemplateGrid.CreateSource();
            _workOrderTemplates = View.WorkOrderTemplateGrid.CreateSource();
            _invoiceTemplates = View.InvoiceTemplateGrid.CreateSource();

            // Edit and delete stay off until a load completes; the completion handlers enable them
            // only when the total row count is above zero.
            View.QuoteTemplateGrid.AllowDelete = false;
            View.QuoteTemplateGrid.AllowEdit = false;

            View.WorkOrderTemplateGrid.AllowDelete = false;
            View.WorkOrderTemplateGrid.AllowEdit = false;

            View.InvoiceTemplateGrid.AllowDelete = false;
            View.InvoiceTemplateGrid.AllowEdit = false;

            ViewTextHeaderName = "Manage Templates";
            // Runs before AddEventHandlers, so selecting the starting tab here does not raise
            // View_TabSelectionChanged and trigger an early search.
            PrepareDefaultValues();
            AddEventHandlers();
            base.PreparePresenter();
        }

        /// <summary>
        /// The first load goes through OnSearchTemplates, which also sets _onSearch, so later tab
        /// changes reload data.
        /// </summary>
        protected override void InitializeData()
        {
            OnSearchTemplates();
            base.InitializeData();
        }

        /// <summary>
        /// Returns an empty query, because this presenter searches through paged service requests
        /// instead of a dynamic LINQ query.
        /// </summary>
        protected override System.Linq.Dynamic.Query BuildQuery()
        {
            return new System.Linq.Dynamic.Query();
        }

        /// <summary>
        /// Intercepts the Add, Edit and Delete buttons to act on the active tab; every other button
        /// type keeps the base behaviour.
        /// </summary>
        protected override void OnButtonClick(object sender, ButtonType buttonType)
        {
            switch (buttonType)
            {
                case ButtonType.Add:
                {
                    AddTemplate();
                    break;
                }
                case ButtonType.Edit:
                {
                    EditTemplate();
                    break;
                }
                case ButtonType.Delete:
                {
                    DeleteTemplate();
                    break;
                }
                default:
                {
                    base.OnButtonClick(sender, buttonType);
                    break;
                }
            }
        }

        /// <summary>
        /// Picks the template kind from the active tab; a tab outside these three cases does
        /// nothing.
        /// </summary>
        private void AddTemplate()
        {
            switch (View.SelectedTab)
            {
                case TemplateTab.Quote:
                {
                    AddQuoteTemplate();
                    break;
                }
                case TemplateTab.WorkOrder:
                {
                    AddWOTemplate();
                    break;
                }
                case TemplateTab.Invoice:
                {
                    AddInvoiceTemplate();
                    break;
                }
            }
        }

        /// <summary>
        /// Opens the editor for the selected row of the active tab's grid; each edit helper returns
        /// quietly when nothing is selected.
        /// </summary>
        private void EditTemplate()
        {
            switch (View.SelectedTab)
            {
                case TemplateTab.Quote:
                {
                    EditQuoteTemplate();
                    break;
                }
                case TemplateTab.WorkOrder:
                {
                    EditWOTemplate();
                    break;
                }
                case TemplateTab.Invoice:
                {
                    EditInvoiceTemplate();
                    break;
                }
            }
        }

        /// <summary>
        /// Deletes the selected row of the active tab's grid, asking for confirmation inside the
        /// manager callback.
        /// </summary>
        private void DeleteTemplate()
        {
            switch (View.SelectedTab)
            {
                case TemplateTab.Quote:
                {
                    DeleteQuoteTemplate();
                    break;
                }
                case TemplateTab.WorkOrder:
                {
                    DeleteWOTemplate();
                    break;
                }
                case TemplateTab.Invoice:
                {
                    DeleteInvoiceTemplate();
                    break;
                }
            }
        }

        /// <summary>
        /// Asks the template manager to open a modeless editor for a new quote template, saved with
        /// SavingType.Save; the type goes as a nullable int.
        /// </summary>
        private void AddQuoteTemplate()
        {
            ApplicationManager.Manager<ITemplateManager>().Execute(new AddCommand(SavingType.Save, FormModal.Modeless,
                new CommandTemplateInfo() {TemplateType = (int?) TemplateType.Quote}));
        }

        private void AddWOTemplate()
        {
            ApplicationManager.Manager<ITemplateManager>().Execute(new AddCommand(SavingType.Save, FormModal.Modeless,
                new CommandTemplateInfo() {TemplateType = (int?) TemplateType.WorkOrder}));
        }

        private void AddInvoiceTemplate()
        {
            ApplicationManager.Manager<ITemplateManager>().Execute(new AddCommand(SavingType.Save, FormModal.Modeless,
                new CommandTemplateInfo() {TemplateType = (int?) TemplateType.Invoice}));
        }

        /// <summary>
        /// Opens the selected quote template by its id in the template manager; with no selection
        /// nothing happens.
        /// </summary>
        private void EditQuoteTemplate()
        {
            var quote = View.QuoteTemplateGrid.SelectedQuoteTemplate;
            if (quote != null)
            {
                ApplicationManager.Manager<ITemplateManager>().Execute(new EditCommand(
                    new CommandTemplateInfo()
                    {
                        UniqueId = quote.Id,
                        TemplateType = (int?) TemplateType.Quote
                    }));
            }
        }

        private void EditWOTemplate()
        {
            var wo = View.WorkOrderTemplateGrid.SelectedWorkOrderTemplate;
            if (wo != null)
            {
                ApplicationManager.Manager<ITemplateManager>().Execute(new EditCommand(
                    new CommandTemplateInfo()
                    {
                        UniqueId = wo.Id,
                        TemplateType = (int?) TemplateType.WorkOrder
                    }));
            }
        }

        private void EditInvoiceTemplate()
        {
            var inv = View.InvoiceTemplateGrid.SelectedInvoiceTemplate;
            if (inv != null)
            {
                ApplicationManager.Manager<ITemplateManager>().Execute(new EditCommand(
                    new CommandTemplateInfo()
                    {
                        UniqueId = inv.Id,
                        TemplateType = (int?) TemplateType.Invoice
                    }));
            }
        }

        /// <summary>
        /// Deletes the selected quote template after a yes/no prompt, then publishes a Delete
        /// change so the presenter's own subscriber removes the row.
        /// </summary>
        private void DeleteQuoteTemplate()
        {
            try
            {
                // Busy is switched back off in the finally block, so even an exception from the
                // manager or the view does not leave the application marked busy.
                ApplicationManager.ApplicationBusy(true);

                var selected = View.QuoteTemplateGrid.SelectedQuoteTemplate;

                if (selected != null)
                {
                    // The service call runs inside the ExecuteService callback that is handed to
                    // the manager with the DeleteCommand, not directly in this method.
                    ApplicationManager.Manager<ITemplateManager>().Execute(new DeleteCommand(selected.Id),
                        new ExecuteService<Agent>(c =>
                        {
                            // Answering anything but Yes skips the service call and leaves the
                            // grid untouched.
                            if (ApplicationManager.MessageShowYesNo("Are you sure you want to delete this record?",
                                "Qualetec workshop") == DialogResult.Yes)
                            {
                                // The request takes an array of ids, so here it carries exactly
                                // one element.
                                var response =
                                    Agent.AccountReceivableService.DeleteQuoteTemplate(
                                        new DeleteQuoteTemplateRequest()
                                        {
                                            QuoteTemplateIds = new Guid[] {selected.Id}
                                        });

                                if (response.Success)
                                {
                                    try
                                    {
                                        // Binding is suspended around the publish so that the list
                                        // update made by OnQuoteTemplateChanged happens inside a
                                        // bracketed rebind.
                                        View.QuoteTemplateGrid.BeginDataBinding();

                                        // The published record carries only the Id, which is all
                                        // that a delete needs to identify the row; this presenter
                                        // subscribed to this event in AddEventHandlers.
                                        ObserverHelper.GetEvent<RecordChangedEvent<QuoteTemplate>>()
                                            .Publish(new RecordChangedEventArgs<QuoteTemplate>(
                                                new[]
                                                {
                                                    new QuoteTemplate()
                                                    {
                                                        Id = selected.Id
                                                    }
                                                }, RecordState.Delete));
                                    }
                                    finally
                                    {
                                        View.QuoteTemplateGrid.EndDataBinding();
                                    }
                                }
                                else
                                {
                                    // A failed delete shows the service message and publishes
                                    // nothing, so the row stays in the grid.
                                    ApplicationManager.MessageShowWarning(response.Message, "Qualetec workshop");
                                }
                            }
                        }));
                }
            }
            finally
            {
                // Runs whether or not a row was selected, and also when the user declines or the
                // service fails.
                ApplicationManager.ApplicationBusy(false);
            }
        }

        /// <summary>
        /// Same flow as the quote delete, against the work order template grid, service call and
        /// change event.
        /// </summary>
        private void DeleteWOTemplate()
        {
            try
            {
                ApplicationManager.ApplicationBusy(true);

                var selected = View.WorkOrderTemplateGrid.SelectedWorkOrderTemplate;

                if (selected != null)
                {
                    ApplicationManager.Manager<ITemplateManager>().Execute(new DeleteCommand(selected.Id),
                        new ExecuteService<Agent>(c =>
                        {
                            if (ApplicationManager.MessageShowYesNo("Are you sure you want to delete this record?",
                                "Qualetec workshop") == DialogResult.Yes)
                            {
                                var response =
                                    Agent.AccountReceivableService.DeleteWorkOrderTemplate(
                                        new DeleteWorkOrderTemplateRequest()
                                        {
                                            WorkOrderTemplateIds = new Guid[] {selected.Id}
                                        });

                                if (response.Success)
                                {
                                    try
                                    {
                                        View.WorkOrderTemplateGrid.BeginDataBinding();

                                        ObserverHelper.GetEvent<RecordChangedEvent<WorkOrderTemplate>>()
                                            .Publish(new RecordChangedEventArgs<WorkOrderTemplate>(
                                                new[]
                                                {
                                                    new WorkOrderTemplate()
                                                    {
                                                        Id = selected.Id
                                                    }
                                                }, RecordState.Delete));
                                    }
                                    finally
                                    {
                                        View.WorkOrderTemplateGrid.EndDataBinding();
                                    }
                                }
                                else
                                {
                                    ApplicationManager.MessageShowWarning(response.Message, "Qualetec workshop");
                                }
                            }
                        }));
                }
            }
            finally
            {
                ApplicationManager.ApplicationBusy(false);
            }
        }

        /// <summary>
        /// Same flow as the quote delete, for invoice templates.
        /// </summary>
        private void DeleteInvoiceTemplate()
        {
            try
            {
                ApplicationManager.ApplicationBusy(true);

                var selected = View.InvoiceTemplateGrid.SelectedInvoiceTemplate;

                if (selected != null)
                {
                    ApplicationManager.Manager<ITemplateManager>().Execute(new DeleteCommand(selected.Id),
                        new ExecuteService<Agent>(c =>
                        {
                            if (ApplicationManager.MessageShowYesNo("Are you sure you want to delete this record?",
                                "Qualetec workshop") == DialogResult.Yes)
                            {
                                // Unlike the quote and work order requests, the invoice request
                                // takes a single id instead of an array.
                                var response =
                                    Agent.AccountReceivableService.DeleteInvoiceTemplate(
                                        new DeleteInvoiceTemplateRequest()
                                        {
                                            InvoiceTemplateId = selected.Id
                                        });

                                if (response.Success)
                                {
                                    try
                                    {
                                        View.InvoiceTemplateGrid.BeginDataBinding();

                                        ObserverHelper.GetEvent<RecordChangedEvent<InvoiceTemplate>>()
                                            .Publish(new RecordChangedEventArgs<InvoiceTemplate>(
                                                new[]
                                                {
                                                    new InvoiceTemplate()
                                                    {
                                                        Id = selected.Id
                                                    }
                                                }, RecordState.Delete));
                                    }
                                    finally
                                    {
                                        View.InvoiceTemplateGrid.EndDataBinding();
                                    }
                                }
                                else
                                {
                                    ApplicationManager.MessageShowWarning(response.Message, "Qualetec workshop");
                                }
                            }
                        }));
                }
            }
            finally
            {
                ApplicationManager.ApplicationBusy(false);
            }
        }

        /// <summary>
        /// Subscribes to view events and to the three record-changed events; RemoveEventHandlers
        /// must mirror every line here so that Dispose releases them all.
        /// </summary>
        private void AddEventHandlers()
        {
            View.FindTemplateControl.Clear += FindQuoteControl_Clear;
            View.FindTemplateControl.Search += FindTemplateControl_Search;
            View.QuoteTemplateGrid.CreateNewQuote += CreateNewQuoteFromTemplate;
            View.WorkOrderTemplateGrid.CreateNewWorkOrder += CreateNewWorkOrderFromTemplate;
            View.InvoiceTemplateGrid.CreateNewInvoice += InvoiceTemplateGrid_CreateNewInvoice;
            View.InvoiceTemplateGrid.CreateNewCashInvoice += InvoiceTemplateGrid_CreateNewCashInvoice;
            View.TabSelectionChanged += View_TabSelectionChanged;

            // These handlers fire for changes published anywhere, including this presenter's own
            // deletes, and keep the grids in step without a full reload.
            _quoteTemplateToken = ObserverHelper.GetEvent<RecordChangedEvent<QuoteTemplate>>()
                .Subscribe(OnQuoteTemplateChanged);
            _workOrderTemplateToken = ObserverHelper.GetEvent<RecordChangedEvent<WorkOrderTemplate>>()
                .Subscribe(OnWorkOrderTemplateChanged);
            _invoiceTemplateToken = ObserverHelper.GetEvent<RecordChangedEvent<InvoiceTemplate>>()
                .Subscribe(OnInvoiceTemplateChanged);
        }

        /// <summary>
        /// Detaches exactly what AddEventHandlers attached; the stored tokens identify which
        /// subscriptions to drop.
        /// </summary>
        private void RemoveEventHandlers()
        {
            View.FindTemplateControl.Clear -= FindQuoteControl_Clear;
            View.FindTemplateControl.Search -= FindTemplateControl_Search;
            View.QuoteTemplateGrid.CreateNewQuote -= CreateNewQuoteFromTemplate;
            View.WorkOrderTemplateGrid.CreateNewWorkOrder -= CreateNewWorkOrderFromTemplate;
            View.InvoiceTemplateGrid.CreateNewInvoice -= InvoiceTemplateGrid_CreateNewInvoice;
            View.InvoiceTemplateGrid.CreateNewCashInvoice -= InvoiceTemplateGrid_CreateNewCashInvoice;
            View.TabSelectionChanged -= View_TabSelectionChanged;


            ObserverHelper.GetEvent<RecordChangedEvent<QuoteTemplate>>()
                .Unsubscribe(_quoteTemplateToken);

            ObserverHelper.GetEvent<RecordChangedEvent<WorkOrderTemplate>>()
               .Unsubscribe(_workOrderTemplateToken);

            ObserverHelper.GetEvent<RecordChangedEvent<InvoiceTemplate>>()
                .Unsubscribe(_invoiceTemplateToken);
        }

        /// <summary>
        /// Clearing only resets the search fields and _onSearch; rows already loaded stay in the
        /// grids until the next search.
        /// </summary>
        private void FindQuoteControl_Clear(object sender, EventArgs e)
        {
            _onSearch = false;
            View.FindTemplateControl.TemplateNumber = "";
            View.FindTemplateControl.Description = "";
        }

        /// <summary>
        /// Search button handler; reloads with the current field values, giving full rows for the
        /// active tab and counts for the others.
        /// </summary>
        private void FindTemplateControl_Search(object sender, EventArgs e)
        {
            OnSearchTemplates();
        }

        /// <summary>
        /// Sets _onSearch, then starts one load per tab. The active tab gets counterOnly and the
        /// others get its negation. With the default false, the active tab loads full pages (take
        /// 1000) and the two others run with take 0 to fetch only TotalRows.
        /// </summary>
        private void OnSearchTemplates(bool counterOnly = false)
        {
            _onSearch = true;
            switch (View.SelectedTab)
            {
                // The active tab's search is started first; all three loads then run concurrently
                // on their own subscriptions.
                case TemplateTab.Quote:
                    SearchQuoteTemplate(counterOnly);
                    SearchWorkOrderTemplate(!counterOnly);
                    SearchInvoiceTemplate(!counterOnly);
                    break;
                case TemplateTab.WorkOrder:
                    SearchWorkOrderTemplate(counterOnly);
                    SearchQuoteTemplate(!counterOnly);
                    SearchInvoiceTemplate(!counterOnly);
                    break;
                case TemplateTab.Invoice:
                    SearchInvoiceTemplate(counterOnly);
                    SearchQuoteTemplate(!counterOnly);
                    SearchWorkOrderTemplate(!counterOnly);
                    break;
            }
        }

        /// <summary>
        /// Restarts the quote load. The paged iterator is enumerated on the default scheduler,
        /// grouped into lists of 100, and delivered on the synchronization context captured here,
        /// normally the UI thread.
        /// </summary>
        private void SearchQuoteTemplate(bool counterOnly)
        {
            // The list is emptied before the old subscription is disposed; disposing it stops
            // batches from the previous search from being added afterwards.
            _quoteTemplates.Clear();
            DisposeQuoteObservable();
            // An exception thrown by GetAllQuotes reaches the error callback as a warning; under
            // Rx rules OnLoadQuoteCompleted then does not run for that load.
            _quoteObservable = GetAllQuotes(counterOnly).ToObservable(Scheduler.Default)
                .Buffer(100)
                .ObserveOn(System.Threading.SynchronizationContext.Current)
                .Subscribe(
                    loadedData => { _quoteTemplates.AddRange(loadedData); },
                    ex => { ApplicationManager.MessageShowWarning(ex.Message, "Unable to load quotes"); }
                    , OnLoadQuoteCompleted);
        }

        /// <summary>
        /// Same pipeline as SearchQuoteTemplate, for work order templates and their subscription.
        /// </summary>
        private void SearchWorkOrderTemplate(bool counterOnly)
        {
            _workOrderTemplates.Clear();
            DisposeWOObservable();
            _woObservable = GetAllWorkOrders(counterOnly).ToObservable(Scheduler.Default)
                .Buffer(100)
                .ObserveOn(System.Threading.SynchronizationContext.Current)
                .Subscribe(
                    loadedData => { _workOrderTemplates.AddRange(loadedData); },
                    ex => { ApplicationManager.MessageShowWarning(ex.Message, "Unable to load work orders"); }
                    , OnLoadWorkOrderCompleted);
        }

        /// <summary>
        /// Same pipeline as SearchQuoteTemplate, for invoice templates and their subscription.
        /// </summary>
        private void SearchInvoiceTemplate(bool counterOnly)
        {
            _invoiceTemplates.Clear();
            DisposeInvObservable();
            _invObservable = GetAllInvoices(counterOnly).ToObservable(Scheduler.Default)
                .Buffer(100)
                .ObserveOn(System.Threading.SynchronizationContext.Current)
                .Subscribe(
                    loadedData => { _invoiceTemplates.AddRange(loadedData); },
                    ex => { ApplicationManager.MessageShowWarning(ex.Message, "Unable to load invoices"); },
                    OnLoadInvoiceCompleted);
        }

        /// <summary>
        /// Runs on the captured context after the last batch. It sets the counter and enable flags
        /// from the service's total, then restores the selection.
        /// </summary>
        private void OnLoadQuoteCompleted()
        {
            // The counter uses TotalRows from the service, not the list count. That way a tab
            // loaded with take 0 still shows, for example, 42 while its list is empty.
            var totalRows = _totalQuoteRows;
            View.QuoteCounter = totalRows;
            // Problem when allowedit and delete in true when new empty row is created
            View.QuoteTemplateGrid.AllowEdit = totalRows > 0;
            View.QuoteTemplateGrid.AllowDelete = totalRows > 0;

            View.QuoteTemplateGrid.AllowCreateNewQuote = totalRows > 0;

            // Reselects the remembered id only if the freshly loaded list contains it; otherwise
            // the first row is selected.
            if (_currentSelectedId.HasValue && _quoteTemplates.Any(t => t.Id == _currentSelectedId.Value))
                View.QuoteTemplateGrid.CurrentRow = _currentSelectedId.Value;
            else
            {
                View.QuoteTemplateGrid.SelectFirstRow();
            }
            // Binding is ended only after the selection is set, so the grid refreshes once with
            // its final row.
            View.QuoteTemplateGrid.EndDataBinding();
        }

        /// <summary>
        /// Work order counterpart of OnLoadQuoteCompleted: the counter and flags come from
        /// _totalWorkOrderRows, then the remembered id or the first row is selected.
        /// </summary>
        private void OnLoadWorkOrderCompleted()
        {
            var totalRows = _totalWorkOrderRows;
            View.WorkOrderCounter = totalRows;
            // Problem when allowedit and delete in true when new empty row is created
            View.WorkOrderTemplateGrid.AllowEdit = totalRows > 0;
            View.WorkOrderTemplateGrid.AllowDelete = totalRows > 0;

            View.WorkOrderTemplateGrid.AllowCreateNewWorkOrder = totalRows > 0;

            if (_currentSelectedId.HasValue && _workOrderTemplates.Any(t => t.Id == _currentSelectedId.Value))
                View.WorkOrderTemplateGrid.CurrentRow = _currentSelectedId.Value;
            else
            {
                View.WorkOrderTemplateGrid.SelectFirstRow();
            }
            View.WorkOrderTemplateGrid.EndDataBinding();
        }

        /// <summary>
        /// Invoice counterpart of OnLoadQuoteCompleted, driven by _totalInvoiceRows.
        /// </summary>
        private void OnLoadInvoiceCompleted()
        {
            var totalRows = _totalInvoiceRows;
            View.InvoiceCounter = totalRows;
            // Problem when allowedit and delete in true when new empty row is created
            View.InvoiceTemplateGrid.AllowEdit = totalRows > 0;
            View.InvoiceTemplateGrid.AllowDelete = totalRows > 0;

            View.InvoiceTemplateGrid.AllowCreateNewInvoice = totalRows > 0;

            if (_currentSelectedId.HasValue && _invoiceTemplates.Any(t => t.Id == _currentSelectedId.Value))
                View.InvoiceTemplateGrid.CurrentRow = _currentSelectedId.Value;
            else
            {
                View.InvoiceTemplateGrid.SelectFirstRow();
            }
            View.InvoiceTemplateGrid.EndDataBinding();
        }

        /// <summary>
        /// Lazy iterator: nothing below runs until the Rx pipeline enumerates it on the background
        /// scheduler. The total is reset and the request is built from the search fields at that
        /// moment.
        /// </summary>
        private IEnumerable<QuoteTemplate> GetAllQuotes(bool counterOnly)
        {
            // Worked case with take 1000 and 2,500 matches: the calls use skip 0, 1000, 2000 and
            // 3000, and the fourth returns no rows, which stops the loop.
            var skip = 0;
            // A take of 0 leaves skip at 0 on every pass, so in count-only mode the loop ends only
            // when a response comes back with no rows.
            var take = counterOnly ? 0 : 1000;
            var keepGoing = true;
            // Reset here so that a failed load does not leave the total from an earlier search.
            _totalQuoteRows = 0;

            var request = new FindQuoteTemplateRequest()
            {
                Paging = new Paging()
                {
                    Take = take
                },
                QuoteNumber = View.FindTemplateControl.TemplateNumber,
                QuoteDescription = View.FindTemplateControl.Description
            };

            while (keepGoing)
            {
                var response = Agent.AccountReceivableService.FindQuoteTemplate(request);

                if (response.Success)
                {
                    // Skip is advanced before the rows are yielded, so the next request is ready
                    // when enumeration resumes.
                    skip += take;
                    request.Paging.Skip = skip;
                    _totalQuoteRows = response.TotalRows;
                    // An empty page marks the end; the loop never compares against TotalRows.
                    if (!response.QuoteTemplates.Any())
                        keepGoing = false;

                    // Yielding item by item lets Buffer(100) push rows to the grid while later
                    // pages are still being fetched.
                    foreach (var quote in response.QuoteTemplates)
                    {
                        yield return quote;
                    }
                }
                else
                {
                    // The exception ends enumeration and surfaces through the subscription's error
                    // callback; a blank service message is replaced by a fixed text.
                    throw new Exception(string.IsNullOrWhiteSpace(response.Message) ? "There was a problem to load quotes" : response.Message);
                }
            }
        }

        /// <summary>
        /// Same paging loop as GetAllQuotes, filtered by the template number and description and
        /// recording _totalWorkOrderRows.
        /// </summary>
        private IEnumerable<WorkOrderTemplate> GetAllWorkOrders(bool counterOnly)
        {
            var skip = 0;
            var take = counterOnly ? 0 : 1000;
            var keepGoing = true;
            _totalWorkOrderRows = 0;

            var request = new FindWorkOrderTemplateRequest()
            {
                Paging = new Paging()
                {
                    Take = take
                },
                WorkOrderNumber = View.FindTemplateControl.TemplateNumber,
                WorkOrderDescription = View.FindTemplateControl.Description
            };

            while (keepGoing)
            {
                var response = Agent.AccountReceivableService.FindWorkOrderTemplate(request);

                if (response.Success)
                {
                    skip += take;
                    request.Paging.Skip = skip;
                    _totalWorkOrderRows = response.TotalRows;
                    if (!response.WorkOrderTemplates.Any())
                        keepGoing = false;

                    foreach (var workOrder in response.WorkOrderTemplates)
                    {
                        yield return workOrder;
                    }
                }
                else
                {
                    throw new Exception(string.IsNullOrWhiteSpace(response.Message) ? "There was a problem to load work orders" : response.Message);
                }
            }
        }

        /// <summary>
        /// Same paging loop as GetAllQuotes, recording _totalInvoiceRows.
        /// </summary>
        private IEnumerable<InvoiceTemplate> GetAllInvoices(bool counterOnly)
        {
            var skip = 0;
            var take = counterOnly ? 0 : 1000;
            var keepGoing = true;
            _totalInvoiceRows = 0;

            // The invoice request is filtered by description only; the template number field is
            // not sent.
            var request = new FindInvoiceTemplateRequest()
            {
                Paging = new Paging()
                {
                    Take = take
                },
                InvoiceDescription = View.FindTemplateControl.Description
            };

            while (keepGoing)
            {
                var response = Agent.AccountReceivableService.FindInvoiceTemplate(request);

                if (response.Success)
                {
                    skip += take;
                    request.Paging.Skip = skip;
                    _totalInvoiceRows = response.TotalRows;
                    if (!response.InvoiceTemplates.Any())
                        keepGoing = false;

                    foreach (var inv in response.InvoiceTemplates)
                    {
                        yield return inv;
                    }
                }
                else
                {
                    throw new Exception(string.IsNullOrWhiteSpace(response.Message) ? "There was a problem to load invoices" : response.Message);
                }
            }
        }

        /// <summary>
        /// Applies a published quote-template change to the loaded list, but only when the base
        /// filter says the records match the current criteria.
        /// </summary>
        private void OnQuoteTemplateChanged(RecordChangedEventArgs<QuoteTemplate> args)
        {
            if (WithinTheCriteria(args.Records.AsQueryable()))
            {
                // A delete clears the remembered id so that the first row is selected. Any other
                // state remembers the first record's id, which is also reused by later reloads of
                // any tab.
                _currentSelectedId = args.RecordState == RecordState.Delete ? (Guid?)null : args.Records.FirstOrDefault().Id;
                View.QuoteTemplateGrid.BeginDataBinding();
                // Merges the records into the bound list according to the record state, between
                // Begin and End so the grid rebinds once.
                SyncrhonizeList(_quoteTemplates, args.Records, args.RecordState);
                View.QuoteTemplateGrid.EndDataBinding();
                // Selection is applied after binding ends so that it targets the updated rows.
                if (_currentSelectedId.HasValue)
                    View.QuoteTemplateGrid.CurrentRow = _currentSelectedId.Value;
                else
                    View.QuoteTemplateGrid.SelectFirstRow();
                // These set the view-level edit and delete flags, not the grid's own flags that
                // OnLoadQuoteCompleted sets.
                View.AllowEdit = _quoteTemplates.Any();
                View.AllowDelete = _quoteTemplates.Any();
                View.QuoteTemplateGrid.AllowCreateNewQuote = _quoteTemplates.Any();
                // The counter now reflects the local list size. After deleting one of 5 loaded
                // rows it reads 4, instead of the service TotalRows used after a search.
                View.QuoteCounter = _quoteTemplates.Count;
            }
        }

        /// <summary>
        /// Work order counterpart of OnQuoteTemplateChanged, updating _workOrderTemplates, its grid
        /// and counter.
        /// </summary>
        private void OnWorkOrderTemplateChanged(RecordChangedEventArgs<WorkOrderTemplate> args)
        {
            if (WithinTheCriteria(args.Records.AsQueryable()))
            {
                _currentSelectedId = args.RecordState == RecordState.Delete ? (Guid?)null : args.Records.FirstOrDefault().Id;
                View.WorkOrderTemplateGrid.BeginDataBinding();
                SyncrhonizeList(_workOrderTemplates, args.Records, args.RecordState);
                View.WorkOrderTemplateGrid.EndDataBinding();
                if (_currentSelectedId.HasValue)
                    View.WorkOrderTemplateGrid.CurrentRow = _currentSelectedId.Value;
                else
                    View.WorkOrderTemplateGrid.SelectFirstRow();
                View.AllowEdit = _workOrderTemplates.Any();
                View.AllowDelete = _workOrderTemplates.Any();
                View.WorkOrderTemplateGrid.AllowCreateNewWorkOrder = _workOrderTemplates.Any();
                View.WorkOrderCounter = _workOrderTemplates.Count;
            }
        }

        /// <summary>
        /// Invoice counterpart of OnQuoteTemplateChanged, updating _invoiceTemplates, its grid and
        /// counter.
        /// </summary>
        private void OnInvoiceTemplateChanged(RecordChangedEventArgs<InvoiceTemplate> args)
        {
            if (WithinTheCriteria(args.Records.AsQueryable()))
            {
                _currentSelectedId = args.RecordState == RecordState.Delete ? (Guid?)null : args.Records.FirstOrDefault().Id;
                View.InvoiceTemplateGrid.BeginDataBinding();
                SyncrhonizeList(_invoiceTemplates, args.Records, args.RecordState);
                View.InvoiceTemplateGrid.EndDataBinding();
                if (_currentSelectedId.HasValue)
                    View.InvoiceTemplateGrid.CurrentRow = _currentSelectedId.Value;
                else
                    View.InvoiceTemplateGrid.SelectFirstRow();
                View.AllowEdit = _invoiceTemplates.Any();
                View.AllowDelete = _invoiceTemplates.Any();
                View.InvoiceTemplateGrid.AllowCreateNewInvoice = _invoiceTemplates.Any();
                View.InvoiceCounter = _invoiceTemplates.Count;
            }
        }

        /// <summary>
        /// Creates a quote from the selected template for a customer and vehicle picked in a modal
        /// dialog, then opens it for editing.
        /// </summary>
        private void CreateNewQuoteFromTemplate(object sender, EventArgs e)
        {
            var selectedTemplate = View.QuoteTemplateGrid.SelectedQuoteTemplate;

            if (selectedTemplate != null)
            {
                // The dialog is disposed by the using block whether the user confirms or cancels;
                // cancelling sends no request.
                using (var form = new CustomerVehicleForm())
                {
                    form.PrepareView();
                    if (form.ShowDialog() == DialogResult.OK)
                    {
                        var response = Agent.AccountReceivableService.CreateQuoteFromTemplate(new CreateQuoteFromTemplateRequest()
                        {
                            QuoteTemplateId = selectedTemplate.Id,
                            CustomerId = form.CustomerVehicle.CustomerId,
                            VehicleId = form.CustomerVehicle.VehicleId
                        });

                        // On failure the service message is shown and no editor is opened and no
                        // event is published.
                        if (!response.Success)
                        {
                            ApplicationManager.MessageShowWarning(response.Message, "Qualetec workshop");
                            return;
                        }

                        // The new quote is opened through the quote manager by the id the service
                        // returned.
                        ApplicationManager.Manager<IQuoteManager>().Execute(new EditCommand(
                            new QuoteCommandInfo()
                            {
                                UniqueId = response.QuoteId
                            }));

                        // Announces the new quote so that other screens listening for quote
                        // changes can add it; the record carries only its id.
                        ObserverHelper.GetEvent<RecordChangedEvent<Quote>>()
                            .Publish(new RecordChangedEventArgs<Quote>(
                                new[] {new Quote() {Id = response.QuoteId}},
                                RecordState.New));
                    }
                }
            }
        }

        /// <summary>
        /// Same flow as CreateNewQuoteFromTemplate, producing a work order through the work order
        /// manager and publishing a work order change.
        /// </summary>
        private void CreateNewWorkOrderFromTemplate(object sender, EventArgs e)
        {
            var selectedTemplate = View.WorkOrderTemplateGrid.SelectedWorkOrderTemplate;

            if (selectedTemplate != null)
            {
                using (var form = new CustomerVehicleForm())
                {
                    form.PrepareView();
                    if (form.ShowDialog() == DialogResult.OK)
                    {
                        var response =
                            Agent.AccountReceivableService.CreateWorkOrderFromTemplate(
                                new CreateWorkOrderFromTemplateRequest()
                                {
                                    WorkOrderTemplateId = selectedTemplate.Id,
                                    CustomerId = form.CustomerVehicle.CustomerId,
                                    VehicleId = form.CustomerVehicle.VehicleId
                                });

                        if (!response.Success)
                        {
                            ApplicationManager.MessageShowWarning(response.Message, "Qualetec workshop");
                            return;
                        }

                        ApplicationManager.Manager<IWorkOrderManager>().Execute(new EditCommand(
                            new WorkOrderCommandInfo()
                            {
                                UniqueId = response.WorkOrderId
                            }));

                        ObserverHelper.GetEvent<RecordChangedEvent<WorkOrder>>()
                            .Publish(new RecordChangedEventArgs<WorkOrder>(
                                new[] {new WorkOrder() {Id = response.WorkOrderId}},
                                RecordState.New));
                    }
                }
            }
        }

        /// <summary>
        /// Regular invoice: the customer and vehicle come from the dialog.
        /// </summary>
        private void InvoiceTemplateGrid_CreateNewInvoice(object sender, EventArgs e)
        {
            CreateNewInvoice();
        }

        /// <summary>
        /// Cash invoice: the customer comes from the session's cash sales customer and no dialog is
        /// shown.
        /// </summary>
        private void InvoiceTemplateGrid_CreateNewCashInvoice(object sender, EventArgs e)
        {
            CreateNewInvoice(true);
        }

        /// <summary>
        /// Shared invoice creation for both grid buttons; isCashInvoice decides where the customer
        /// comes from and is passed on to the invoice editor.
        /// </summary>
        private void CreateNewInvoice(bool isCashInvoice = false)
        {
            var selectedTemplate = View.InvoiceTemplateGrid.SelectedInvoiceTemplate;

            if (selectedTemplate != null)
            {
                Guid? customerId = null;
                Guid? vehicleId = null;

                // The cash path leaves vehicleId null, so the request is sent without a vehicle.
                if (isCashInvoice)
                    customerId = ApplicationSession.CashSalesCustomerId;
                else
                {
                    using (var form = new CustomerVehicleForm())
                    {
                        form.PrepareView();
                        if (form.ShowDialog() == DialogResult.OK)
                        {
                            customerId = form.CustomerVehicle.CustomerId;
                            vehicleId = form.CustomerVehicle.VehicleId;
                        }
                    }
                }

                // Stops when the dialog was cancelled or the session has no cash sales customer
                // id, so the service is never called without a customer.
                if (!customerId.HasValue) return;

                var response =
                    Agent.AccountReceivableService.CreateInvoiceFromTemplate(
                        new CreateInvoiceFromTemplateRequest()
                        {
                            InvoiceTemplateId = selectedTemplate.Id,
                            CustomerId = customerId.Value,
                            VehicleId = vehicleId
                        });

                if (!response.Success)
                {
                    ApplicationManager.MessageShowWarning(response.Message, "Qualetec workshop");
                    return;
                }

                // IsCashSalesInvoice tells the invoice editor which kind of invoice it is opening.
                ApplicationManager.Manager<IInvoiceManager>().Execute(new EditCommand(
                    new InvoiceCommandInfo()
                    {
                        UniqueId = response.InvoiceId,
                        IsCashSalesInvoice = isCashInvoice
                    }));

                // Announces the new invoice with only its id, as the quote and work order paths
                // do.
                ObserverHelper.GetEvent<RecordChangedEvent<Invoice>>()
                    .Publish(new RecordChangedEventArgs<Invoice>(
                        new[] { new Invoice() { Id = response.InvoiceId } },
                        RecordState.New));
            }
        }

        /// <summary>
        /// Reruns the search on a tab change so the newly active tab loads full rows and the others
        /// load counts; after Clear it does nothing.
        /// </summary>
        private void View_TabSelectionChanged(object sender, EventArgs e)
        {
            if (_onSearch)
                OnSearchTemplates();
        }

        /// <summary>
        /// Applies the starting tab requested by the command info, if one was given; a null info or
        /// an unset tab keeps the view's default.
        /// </summary>
        private void PrepareDefaultValues()
        {
            if (commandInfo != null)
            {
                // The stored int is cast straight to TemplateTab, so it must match one of the
                // enum's values for any search case to apply.
                if (commandInfo.SelectedTab.HasValue)
                    View.SelectedTab = (TemplateTab)commandInfo.SelectedTab.Value;
            }
        }

        /// <summary>
        /// Stops the quote load in progress, if any; it is called before every new quote search and
        /// on dispose.
        /// </summary>
        private void DisposeQuoteObservable()
        {
            if (_quoteObservable != null)
            {
                _quoteObservable.Dispose();
            }
            // Nulling the field makes a second call a no-op.
            _quoteObservable = null;
        }

        private void DisposeWOObservable()
        {
            if (_woObservable != null)
            {
                _woObservable.Dispose();
            }
            _woObservable = null;
        }

        private void DisposeInvObservable()
        {
            if (_invObservable != null)
            {
                _invObservable.Dispose();
            }
            _invObservable = null;
        }

        /// <summary>
        /// Managed cleanup: unhook events first so that no handler runs during teardown, then stop
        /// the loads and drop references.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if (disposing)
            {
                // Unsubscribing from the shared record-changed events matters here, since those
                // subscriptions would otherwise keep calling into this presenter after its view is
                // gone.
                RemoveEventHandlers();
                DisposeQuoteObservable();
                DisposeWOObservable();
                DisposeInvObservable();

                // Nulled after the subscriptions are disposed, so no remaining batch callback
                // writes into a list that has just been released.
                _quoteTemplates = null;
                _quoteTemplateToken = null;
                _workOrderTemplates = null;
                _invoiceTemplates = null;
                _workOrderTemplateToken = null;
                command = null;
                commandInfo = null;
            }
            base.Dispose(disposing);
        }
    }
}
