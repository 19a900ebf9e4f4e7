/*
 * Drives a paged vehicle search screen. It wires view events and builds a service request from the
 * search fields plus the grid's page and sort state. The returned summaries stream into the grid's
 * bound list through a Reactive pipeline on pool threads. A search or page change clears the list,
 * disposes any running load and starts a new one. Each load ends in OnLoadVehicleCompleted, which
 * refreshes the header count, button states and selection and ends data binding. Vehicle change
 * notifications are merged into the list, and add, edit, delete and the customer actions go to
 * managers as commands while the application is marked busy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Qualetec.Windows.Common.Presenter;
using Qualetec.Windows.View.Vehicle;
using Qualetec.Observer;
using Qualetec.Observer.EventArgs;
using Qualetec.Observer.EventNotification;
using Qualetec.Windows.Common;
using System.Reactive.Linq;
using System.Reactive;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Common.Commands;
using Qualetec.Windows.Commands;
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Manager.Contracts;
using Qualetec.Windows.Controls;
using Qualetec.Windows.Controls.Grid;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Windows.View;
using Qualetec.DorlaBex.Service.Common.Response;

namespace Qualetec.Windows.Presenter.Vehicle
{
    public class FindVehiclePresenter : SearchPresenter<IFindVehicleView>
    {
        /// <summary>
        /// Optional context given at construction; when its OwnerId is set, the customer search
        /// field is filled and locked to that owner, and new vehicles are added for that owner.
        /// </summary>
        private VehicleCommandInfo _commandInfo;
        private SubscriptionToken _vehicleToken;
        /// <summary>
        /// Id of the row to reselect after a change notification; it is only ever assigned a value
        /// here, so once set, later loads reselect it instead of the first row.
        /// </summary>
        private Guid? _currentSelectedId;
        /// <summary>
        /// Created from the grid in PreparePresenter and filled batch by batch; set to null in
        /// Dispose, which OnLoadVehicleCompleted checks.
        /// </summary>
        private AsyncBindingList<VehicleSummary> _vehicles;
        /// <summary>
        /// Total matching rows reported by the server for the current query, not the number of
        /// loaded rows; set during each request and decremented on delete, then shown in the header
        /// and as the grid's total record count.
        /// </summary>
        private int _totalRows;
        /// <summary>
        /// Number of summaries grouped into each AddRange call; with PageSize also 50, a full page
        /// arrives as one batch.
        /// </summary>
        private const int BufferSize = 50;
        private IDisposable _observable;
        /// <summary>
        /// Clear-button event stream; the load pipeline stops when it fires.
        /// </summary>
        private IObservable<EventPattern<EventArgs>> _clearClicked;
        private readonly int PageSize = 50;

        public FindVehiclePresenter(IFindVehicleView view, VehicleCommandInfo commandInfo)
            : base(view)
        {
            _commandInfo = commandInfo;
        }

        protected AsyncBindingList<VehicleSummary> Vehicles
        {
            get { return _vehicles; }
        }

        /// <summary>
        /// Passed unchanged into each request; null leaves the choice to the service.
        /// </summary>
        protected bool? IncludeInActiveCustomer { get; set; }

        public override void PreparePresenter()
        {
            _vehicles = View.VehicleGrid.CreateSource();

            View.AllowEdit = false;
            View.AllowDelete = false;
            ViewTextHeaderName = "Manage Vehicle";

            View.VehicleGrid.PageSize = PageSize;
            View.VehicleGrid.SupportPagination = true;

            // Handlers and the Clear stream are set up before the base preparation runs, after the
            // grid source and paging are configured.
            AddEventHandlers();
            PrepareObservable();
            base.PreparePresenter();
        }

        private void PrepareObservable()
        {
            // FromEventPattern attaches to Clear only while a load pipeline is subscribed through
            // TakeUntil, and detaches when that pipeline ends or is disposed.
            _clearClicked = Observable.FromEventPattern<EventHandler, EventArgs>(h => View.SearchVehicle.Clear += h, h => View.SearchVehicle.Clear -= h);
        }

        protected override void InitializeData()
        {
            base.InitializeData();
            // Defaults are applied before the first search so a fixed owner's name already filters
            // the initial load.
            InitializeDefaultValues();
            SearchVehicles();
        }

        /// <summary>
        /// Add, Edit and Delete are handled here; every other button type goes to the base
        /// presenter.
        /// </summary>
        protected override void OnButtonClick(object sender, global::Qualetec.Windows.Controls.Button.ButtonType buttonType)
        {
            switch (buttonType)
            {
                case Controls.Button.ButtonType.Add:
                    OnAddVehicle();
                    break;
                case Controls.Button.ButtonType.Edit:
                    OnEditVehicle();
                    break;
                case Controls.Button.ButtonType.Delete:
                    OnDeleteVehicle();
                    break;
                default:
                    base.OnButtonClick(sender, buttonType);
                    break;
            }
        }

        /// <summary>
        /// Only plate and customer name become Contains criteria here; an empty or whitespace field
        /// adds no criterion, while CreateRequest also sends VIN, dates and the other filters.
        /// </summary>
        protected override System.Linq.Dynamic.Query BuildQuery()
        {
            System.Linq.Dynamic.Query query = new System.Linq.Dynamic.Query();
            List<System.Linq.Dynamic.Criteria> criterias = new List<System.Linq.Dynamic.Criteria>();
            if (!string.IsNullOrWhiteSpace(View.SearchVehicle.Plate))
                criterias.Add(new System.Linq.Dynamic.TheCriteria<string>(System.Linq.Dynamic.Operator.Contains) { Field = "RegistrationNo", Value = View.SearchVehicle.Plate });
            if (!string.IsNullOrWhiteSpace(View.SearchVehicle.CustomerName))
                criterias.Add(new System.Linq.Dynamic.TheCriteria<string>(System.Linq.Dynamic.Operator.Contains) { Field = "ClientName", Value = View.SearchVehicle.CustomerName });

            Utilities.BuildCriterias(query, criterias);

            return query;
        }

        private void AddEventHandlers()
        {
            View.SearchVehicle.Search += OnSearch;
            View.NewInvoice += View_NewInvoiceForCustomer;
            View.NewQuote += View_NewQuoteForCustomer;
            View.NewWorkOrder += View_NewWorkOrderForCustomer;
            View.EditCustomer += View_EditCustomer;
            View.VehicleGrid.LoadData += VehicleGrid_LoadData;
            // Vehicle change notifications arrive on a background thread; the token is kept so
            // RemoveEventHandlers can unsubscribe.
            _vehicleToken = ObserverHelper.GetEvent<RecordChangedEvent<global::Qualetec.DorlaBex.Service.Common.DTO.Vehicle>>().Subscribe(OnVehicleChanged, ThreadOption.BackgroundThread);
        }

        private void RemoveEventHandlers()
        {
            View.SearchVehicle.Search -= OnSearch;
            View.NewInvoice -= View_NewInvoiceForCustomer;
            View.NewQuote -= View_NewQuoteForCustomer;
            View.NewWorkOrder -= View_NewWorkOrderForCustomer;
            View.EditCustomer -= View_EditCustomer;
            View.VehicleGrid.LoadData -= VehicleGrid_LoadData;
            ObserverHelper.GetEvent<RecordChangedEvent<global::Qualetec.DorlaBex.Service.Common.DTO.Vehicle>>().Unsubscribe(_vehicleToken);
        }

        private void InitializeDefaultValues()
        {
            // An OwnerId of Guid.Empty is treated the same as having no owner.
            if (_commandInfo != null && _commandInfo.OwnerId != Guid.Empty)
            {
                CustomerSummary customer = GetCustomer(_commandInfo.OwnerId);
                if (customer != null)
                {
                    View.SearchVehicle.CustomerName = customer.CustomerName;
                    View.SearchVehicle.AllowEditCustomer = false;
                }
            }
        }

        private CustomerSummary GetCustomer(Guid customerId)
        {
            // Requests one customer by id; a failed response shows a warning, and the method then
            // returns the first customer in the response, or null when the list is empty.
            FindCustomerSummaryResponse response = Qualetec.DorlaBex.Proxy.Agent.AccountReceivableService.FindCustomerSummary(new FindCustomerSummaryRequest() { CustomerIds = new Guid[] { customerId } });
            if (!response.Success)
            {
                ApplicationManager.MessageShowWarning(response.Message, "Unable to load customer");
            }
            return response.Customers.FirstOrDefault();
        }

        private void OnAddVehicle()
        {
            try
            {
                ApplicationManager.ApplicationBusy(true);

                // The display mode comes from the view when it is a WinForms Form; for any other
                // view the cast yields null.
                var result = new AddCommand(ApplicationManager.GetFormDisplayMode(View as System.Windows.Forms.Form));
                if (_commandInfo != null && _commandInfo.OwnerId != Guid.Empty)
                {
                    result.CommandInfo = new VehicleCommandInfo()
                    {
                        OwnerId = _commandInfo.OwnerId
                    };
                }

                ApplicationManager.Manager<IVehicleManager>().Execute(result);
            }
            finally
            {
                // The busy flag is cleared in finally so it resets even when Execute throws.
                ApplicationManager.ApplicationBusy(false);
            }
        }

        private void OnEditVehicle()
        {
            // With no selected row the edit is a no-op.
            if (View.VehicleGrid.SelectedVehicle == null)
                return;

            try
            {
                ApplicationManager.ApplicationBusy(true);
                ApplicationManager.Manager<IVehicleManager>().Execute(new EditCommand(
                    new VehicleCommandInfo() { UniqueId = View.VehicleGrid.SelectedVehicle.Id },
                    ApplicationManager.GetFormDisplayMode(View as System.Windows.Forms.Form)));
            }
            finally
            {
                ApplicationManager.ApplicationBusy(false);
            }
        }

        private void OnDeleteVehicle()
        {
            // The selection is captured before the confirmation so the callback deletes that exact
            // record even if the grid selection changes.
            VehicleSummary selected = View.VehicleGrid.SelectedVehicle;
            if (selected != null)
            {
                if (ApplicationManager.MessageShowYesNo("Are you sure you want to delete this record?", "Delete Vehicle") == System.Windows.Forms.DialogResult.Yes)
                {
                    try
                    {
                        ApplicationManager.ApplicationBusy(true);

                        // The callback passed with the command calls the service to delete by id;
                        // on success it removes the row locally and lowers the total instead of
                        // reloading the page.
                        ApplicationManager.Manager<IVehicleManager>().Execute(new DeleteCommand(selected.Id), c =>
                        {
                            DeleteVehicleResponse response = Qualetec.DorlaBex.Proxy.Agent.AccountReceivableService.DeleteVehicle(new DeleteVehicleRequest() { VehicleId = selected.Id });
                            if (response.Success)
                            {
                                try
                                {
                                    View.VehicleGrid.BeginDataBinding();
                                    SyncrhonizeList(Vehicles, new VehicleSummary[] { selected }, Qualetec.Observer.RecordState.Deleted);
                                    _totalRows--;
                                }
                                finally
                                {
                                    // Binding ends in finally so the grid is released even if
                                    // syncing throws; OnLoadVehicleCompleted then refreshes the
                                    // header count, buttons and selection.
                                    View.VehicleGrid.EndDataBinding();
                                    OnLoadVehicleCompleted();
                                }
                            }
                            else
                            {
                                ApplicationManager.MessageShowWarning(response.Message, "Unable to delete Vehicle");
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

        /// <summary>
        /// For inserts and updates, fresh summaries for the changed ids are fetched and merged only
        /// when they fit the current criteria, and the first changed record becomes the current
        /// row. Example: an update to a vehicle whose plate matches the plate filter replaces its
        /// row and selects it. Deletes are removed by id alone, with no server call.
        /// </summary>
        private void OnVehicleChanged(RecordChangedEventArgs<global::Qualetec.DorlaBex.Service.Common.DTO.Vehicle> args)
        {
            if (args.RecordState != Qualetec.Observer.RecordState.Deleted)
            {
                VehicleSummary[] summaries = GetVehicleSummaries(args.Records);
                if (WithinTheCriteria(summaries.AsQueryable()))
                {
                    _currentSelectedId = args.Records.FirstOrDefault().Id;
                    View.VehicleGrid.BeginDataBinding();
                    SyncrhonizeList(Vehicles, summaries, args.RecordState);
                    View.VehicleGrid.EndDataBinding();
                    View.VehicleGrid.CurrentRow = _currentSelectedId.Value;
                    OnLoadVehicleCompleted();
                }
            }
            else
            {
                SyncrhonizeList(Vehicles, args.Records.Select(v => new VehicleSummary() { Id = v.Id }).ToArray(), Qualetec.Observer.RecordState.Deleted);
            }
        }

        /// <summary>
        /// Sends one request for all changed ids and returns the response's summaries as the
        /// service sends them.
        /// </summary>
        private VehicleSummary[] GetVehicleSummaries(IList<global::Qualetec.DorlaBex.Service.Common.DTO.Vehicle> vehicles)
        {
            var response = Qualetec.DorlaBex.Proxy.Agent.AccountReceivableService.FindVehicleSummary(new FindVehicleSummaryRequest()
            {
                VehicleIds = vehicles.Select(v => v.Id).ToArray()
            });
            return response.Vehicles;
        }

        private void OnSearch(object sender, EventArgs e)
        {
            SearchVehicles();
        }

        /// <summary>
        /// Raised by the grid for a page or sort change; the running load is cancelled before the
        /// requested page is fetched.
        /// </summary>
        private void VehicleGrid_LoadData(object sender, PaginationEventArgs e)
        {
            Vehicles.Clear();
            DisposObservable();
            OnSearchVehicles(e);
        }

        private void SearchVehicles()
        {
            // A new search clears the list, starts binding, resets paging, cancels any running
            // load and requests page one with the grid's current sort.
            Vehicles.Clear();
            View.VehicleGrid.BeginDataBinding();
            View.VehicleGrid.ResetPaging();
            DisposObservable();
            OnSearchVehicles(new PaginationEventArgs(1, PageSize) { SortOrder = View.VehicleGrid.SortOrder, SortedMember = View.VehicleGrid.SortedMember });
        }

        private void OnSearchVehicles(PaginationEventArgs args)
        {
            // GetVehicles is lazy, so the service call runs on the default scheduler when
            // subscribed, not on the caller's thread. TakeUntil ends the stream when Clear fires;
            // Buffer then flushes the partial batch and completion still calls
            // OnLoadVehicleCompleted. A service failure reaches the error handler, which warns and
            // ends binding. Storing the subscription lets a new search or Dispose cancel it.
            _observable = GetVehicles(args)
                .ToObservable(System.Reactive.Concurrency.Scheduler.Default)
                .TakeUntil(_clearClicked)
                .Buffer(BufferSize)
                .ObserveOn(System.Reactive.Concurrency.Scheduler.Default)
                .Finally(() => { })
                .Subscribe(loadedData => _vehicles.AddRange(loadedData),
                ex =>
                {
                    ApplicationManager.MessageShowWarning(ex.Message, "Unable to load vehicles");
                    View.VehicleGrid.EndDataBinding();
                },
                OnLoadVehicleCompleted);
        }

        /// <summary>
        /// Runs on a pool thread after a load, and on the calling thread after a delete or change
        /// notification; it closes the binding opened by SearchVehicles or by those callers.
        /// </summary>
        protected virtual void OnLoadVehicleCompleted()
        {
            if (_vehicles == null)
                return;   // the screen closed while a load ran: closing ends the load, on a pool thread, after Dispose
            View.HeaderText(string.Format("{0} ({1})", ViewTextHeaderName, _totalRows));
            View.AllowEdit = Vehicles.Any();
            View.AllowDelete = Vehicles.Any();
            SetupCommandActions(Vehicles.Any());
            // A remembered id wins over selecting the first row.
            if (_currentSelectedId.HasValue)
            {
                View.VehicleGrid.CurrentRow = _currentSelectedId.Value;
            }
            else
            {
                View.VehicleGrid.SelectFirstRow();
            }
            // The server total, not the loaded count, drives the grid's pagination.
            View.VehicleGrid.TotalRecords = _totalRows;
            View.VehicleGrid.EndDataBinding();
        }

        protected void SetupCommandActions(bool allow)
        {
            View.AllowNewInvoice = allow;
            View.AllowNewQuote = allow;
            View.AllowNewWorkOrder = allow;
            View.AllowEditCustomer = allow;
        }

        /// <summary>
        /// An iterator: nothing runs until the pipeline enumerates it, so the service call and the
        /// exception on failure happen inside the subscription and reach its error handler.
        /// _totalRows is set before the first summary is yielded, so it is current when completion
        /// fires.
        /// </summary>
        private IEnumerable<VehicleSummary> GetVehicles(PaginationEventArgs args)
        {
            FindVehicleSummaryRequest request = CreateRequest(args);
            FindVehicleSummaryResponse response = Qualetec.DorlaBex.Proxy.Agent.AccountReceivableService.FindVehicleSummary(request);
            if (!response.Success)
            {
                throw new Exception(response.Message);
            }
            _totalRows = response.TotalRows;
            foreach (var summary in response.Vehicles)
                yield return summary;
        }

        private FindVehicleSummaryRequest CreateRequest(PaginationEventArgs args)
        {
            // Page zero is treated as page one. Example: page 3 with size 50 gives Skip 100 and
            // Take 50.
            if (args.Page == 0)
            {
                args.Page = 1;
            }
            // Start and end dates are converted to UTC; a missing date stays null.
            FindVehicleSummaryRequest request = new FindVehicleSummaryRequest()
            {
                Paging = new System.Linq.Dynamic.Paging()
                {
                    Skip = (args.Page - 1) * args.PageSize,
                    Take = args.PageSize,
                    Descending = args.SortOrder == System.Windows.Forms.SortOrder.Descending,
                    OrderBy = args.SortedMember
                },
                VehiclePlate = View.SearchVehicle.Plate,
                Vin = View.SearchVehicle.Vin,
                CustomerName = View.SearchVehicle.CustomerName,
                IncludeDiscontinued = View.SearchVehicle.IncludeDiscontinued,
                StartDate = View.SearchVehicle.StartDate != null ? View.SearchVehicle.StartDate.Value.ToUniversalTime() : (DateTime?)null,
                EndDate = View.SearchVehicle.EndDate != null ? View.SearchVehicle.EndDate.Value.ToUniversalTime() : (DateTime?)null,
                FilterDateType = View.SearchVehicle.DateTypeFilter,
                DatePeriod = View.SearchVehicle.Period
            };
            request.IncludeInActiveCustomer = IncludeInActiveCustomer;
            return request;
        }

        private void View_NewInvoiceForCustomer(object sender, EventArgs e)
        {
            // Opens a modeless new invoice for the selected vehicle and its client; with nothing
            // selected it does nothing.
            VehicleSummary summary = View.VehicleGrid.SelectedVehicle;
            if (summary == null)
                return;
            try
            {
                ApplicationManager.ApplicationBusy(true);
                ApplicationManager.Manager<IInvoiceManager>().Execute(new AddCommand(SavingType.SaveAndNew, FormModal.Modeless,
                    new InvoiceCommandInfo() { CustomerId = summary.ClientId, VehicleId = summary.Id }));
            }
            finally
            {
                ApplicationManager.ApplicationBusy(false);
            }
        }

        private void View_NewWorkOrderForCustomer(object sender, EventArgs e)
        {
            // Same as the invoice action but opens a new work order for the selected vehicle and
            // its client.
            VehicleSummary summary = View.VehicleGrid.SelectedVehicle;
            if (summary == null)
                return;
            try
            {
                ApplicationManager.ApplicationBusy(true);
                ApplicationManager.Manager<IWorkOrderManager>().Execute(new AddCommand(SavingType.SaveAndNew, FormModal.Modeless,
                    new WorkOrderCommandInfo() { CustomerId = summary.ClientId, VehicleId = summary.Id }));
            }
            finally
            {
                ApplicationManager.ApplicationBusy(false);
            }
        }

        private void View_NewQuoteForCustomer(object sender, EventArgs e)
        {
            // Same as the invoice action but opens a new quote for the selected vehicle and its
            // client.
            VehicleSummary summary = View.VehicleGrid.SelectedVehicle;
            if (summary == null)
                return;
            try
            {
                ApplicationManager.ApplicationBusy(true);
                ApplicationManager.Manager<IQuoteManager>().Execute(new AddCommand(SavingType.SaveAndNew, FormModal.Modeless,
                    new QuoteCommandInfo() { CustomerId = summary.ClientId, VehicleId = summary.Id }));
            }
            finally
            {
                ApplicationManager.ApplicationBusy(false);
            }
        }

        private void View_EditCustomer(object sender, EventArgs e)
        {
            // Opens the selected vehicle's client for editing, keyed by ClientId.
            VehicleSummary summary = View.VehicleGrid.SelectedVehicle;
            if (summary == null)
                return;
            try
            {
                ApplicationManager.ApplicationBusy(true);
                ApplicationManager.Manager<ICustomerManager>().Execute(new EditCommand(new CustomerCommandInfo() { UniqueId = summary.ClientId }));
            }
            finally
            {
                ApplicationManager.ApplicationBusy(false);
            }
        }

        /// <summary>
        /// Nulling the field makes a second call a no-op, so a search, page change and Dispose can
        /// all call it safely in any order.
        /// </summary>
        private void DisposObservable()
        {
            if (_observable != null)
            {
                _observable.Dispose();
                _observable = null;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Handlers are removed before the load subscription is disposed, so no new search
                // or change notification is started from the view afterwards.
                RemoveEventHandlers();
                DisposObservable();
                _vehicles = null;
                _clearClicked = null;
                _commandInfo = null;
                _vehicleToken = null;
            }
            base.Dispose(disposing);
        }
    }
}
