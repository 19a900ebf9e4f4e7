/*
 * Runs a paged customer search screen: it fills a grid with customer summaries fetched page by
 * page from the accounts receivable service, and opens add, edit, delete, invoice, quote, credit
 * note, work order, payment and merge actions for the selected row. PreparePresenter wires view
 * and observer events and builds the FormClosing stream, then InitializeData starts the first
 * search. Every load goes SearchCustomers or the grid's LoadData event, then OnSearchCustomer,
 * then GetAllCustomers on a pool thread, and finishes in OnCustomerLoadCompleted, which updates
 * header, buttons, selection and pager. Customer and payment change events arriving on background
 * threads patch the loaded list in place instead of reloading it. Dispose unhooks everything and
 * nulls the list, which a late-finishing load checks for.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Qualetec.Observer.EventNotification;
using Qualetec.Observer.EventArgs;
using Qualetec.Windows.Controls.Grid;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.DorlaBex.Proxy;
using Qualetec.Windows.Controls;
using Qualetec.Windows.Manager.Contracts;
using Qualetec.Windows.Commands;
using Qualetec.DorlaBex.Service.Contracts;
using Qualetec.Windows.Common.Manager;
using Qualetec.Observer;
using System.Linq.Dynamic;
using Qualetec.DorlaBex.Service.Common.DTO;
using System.Reactive.Linq;
using System.Reactive.Concurrency;
using Qualetec.Windows.Common.Commands;
using Qualetec.Windows.View.Customer;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Windows.Presentation.Customer.Forms;
using Qualetec.Windows.Common.Presenter;
using Qualetec.Windows.Common.CommandInfos;

namespace Qualetec.Windows.Presenter.Customer
{
    public class FindCustomerPresenter : SearchPresenter<IFindCustomerView>
    {
        #region Local Declaration

        /// <summary>
        /// Held only so Dispose can clear it; nothing else in this class reads it.
        /// </summary>
        CustomerCommandInfo _commandInfo;
        /// <summary>
        /// Token returned by the customer change subscription; RemoveEventHandlers needs it to
        /// unsubscribe.
        /// </summary>
        SubscriptionToken _customerToken;
        /// <summary>
        /// Row to select after a load or change; set only by the change handlers and never reset to
        /// null here, so once set, later loads select this row rather than the first one.
        /// </summary>
        Guid? _currentSelectedId = null;
        /// <summary>
        /// Grid-bound list created in PreparePresenter and set to null in Dispose;
        /// OnCustomerLoadCompleted treats null as a closed screen.
        /// </summary>
        AsyncBindingList<CustomerSummary> _customers;
        /// <summary>
        /// Rows per page requested from the service; also given to the grid so its pager matches.
        /// </summary>
        readonly int PageSize = 50;
        /// <summary>
        /// Items per batch added to the list; equal to PageSize, so a page of up to 50 rows
        /// normally reaches the list in one AddRange.
        /// </summary>
        const int BufferSize = 50;
        /// <summary>
        /// Current load subscription; disposing it stops delivery of a running load before a new
        /// one starts or the view closes.
        /// </summary>
        IDisposable _observable;
        /// <summary>
        /// Fires on the view's FormClosing event and ends a running load through TakeUntil.
        /// </summary>
        IObservable<System.Reactive.EventPattern<EventArgs>> _clearClicked;
        /// <summary>
        /// Total matching rows reported by the last search, written on a pool thread in
        /// GetAllCustomers before the first row is yielded, and shown in the header and pager.
        /// </summary>
        int _totalRows;
        SubscriptionToken _paymentToken; 
        #endregion

        #region Constructor
        /// <summary>
        /// The command info is only stored; no method here reads it.
        /// </summary>
        public FindCustomerPresenter(IFindCustomerView view, CustomerCommandInfo commandInfo)
            : base(view)
        {
            _commandInfo = commandInfo;
        }
        #endregion

        protected AsyncBindingList<CustomerSummary> Customers { get { return _customers; } }

        public override void PreparePresenter()
        {
            // The list must exist before any handler or load runs, because every later step adds
            // to or reads from it.
            _customers = View.CustomerGrid.CreateSource();
            this.ViewTextHeaderName = "Manage Customer";
            View.AllowEdit = false;
            View.AllowDelete = false;
            View.CustomerGrid.PageSize = PageSize;
            View.CustomerGrid.SupportPagination = true;
            View.CustomerGrid.DisplayTotalOutStanding = false;
            AddEventHandlers();
            // Must run before any search, since OnSearchCustomer passes _clearClicked to
            // TakeUntil.
            PrepareObservable();
            base.PreparePresenter();
        }

        private void PrepareObservable()
        {
            _clearClicked = Observable.FromEventPattern<EventArgs>(this.View, "FormClosing");
        }

        protected override void InitializeData()
        {
            base.InitializeData();
            // The first load runs here, after base initialization, rather than in
            // PreparePresenter.
            SearchCustomers();
        }

        /// <summary>
        /// Add, Edit and Delete buttons go to this presenter's own handlers; any other button type
        /// keeps the base behaviour.
        /// </summary>
        protected override void OnButtonClick(object sender, Controls.Button.ButtonType buttonType)
        {
            switch (buttonType)
            {
                case Qualetec.Windows.Controls.Button.ButtonType.Add:
                    OnAddCustomer();
                    break;
                case Controls.Button.ButtonType.Edit:
                    OnEditCustomer();
                    break;
                case Qualetec.Windows.Controls.Button.ButtonType.Delete:
                    OnDeleteCustomer();
                    break;
                default:
                    base.OnButtonClick(sender, buttonType);
                    break;
            }
        }

        /// <summary>
        /// Builds StartsWith criteria from the search box: code "AB" with name "Jo" gives
        /// CustomerCode StartsWith AB, AndAlso, CustomerName StartsWith Jo; a name alone gives one
        /// criterion with no leading AndAlso; both blank give an empty query.
        /// </summary>
        protected override Query BuildQuery()
        {
            Query query = new Query();

            if (!string.IsNullOrWhiteSpace(View.SearchCustomer.CustomerCode))
                query.AddQuery(new TheCriteria<string>(Operator.StartsWith) { Field = "CustomerCode", Value = View.SearchCustomer.CustomerCode });

            if (!string.IsNullOrWhiteSpace(View.SearchCustomer.CustomerName))
            {
                if (query.Count > 0)
                    query.AddQuery(TheCriteria<string>.AndAlso());
                query.AddQuery(new TheCriteria<string>(Operator.StartsWith) { Field = "CustomerName", Value = View.SearchCustomer.CustomerName });
            }
            return query;
        }

        #region Event Handlers

        private void AddEventHandlers()
        {
            View.SearchCustomer.Search += new EventHandler(OnSearch);
            View.NewInvoice += new EventHandler(View_NewInvoiceForCustomer);
            View.NewQuote += new EventHandler(View_NewQuoteForCustomer);
            View.NewCreditNote += new EventHandler(View_NewCreditNote);
            View.NewWorkOrder += new EventHandler(View_NewWorkOrderForCustomer);
            View.ReceivePayment += new EventHandler(View_ReceivePayment);
            View.MergeCustomer += new EventHandler(View_MergeCustomer);
            View.CustomerGrid.LoadData += new EventHandler<PaginationEventArgs>(CustomerGrid_LoadData);
            // Both subscriptions ask for background-thread delivery, so OnCustomerChanged and
            // OnPaymentChanged do not run on the UI thread.
            _customerToken = ObserverHelper.GetEvent<RecordChangedEvent<DorlaBex.Service.Common.DTO.Customer>>().Subscribe(OnCustomerChanged, ThreadOption.BackgroundThread);
            _paymentToken = ObserverHelper.GetEvent<RecordChangedEvent<DorlaBex.Service.Common.DTO.Payment>>().Subscribe(OnPaymentChanged, ThreadOption.BackgroundThread);
        }

        private void RemoveEventHandlers()
        {
            // Removing a newly built delegate works because delegates compare equal when target
            // and method match.
            View.SearchCustomer.Search -= new EventHandler(OnSearch);
            View.NewInvoice -= new EventHandler(View_NewInvoiceForCustomer);
            View.NewQuote -= new EventHandler(View_NewQuoteForCustomer);
            View.NewCreditNote -= new EventHandler(View_NewCreditNote);
            View.NewWorkOrder -= new EventHandler(View_NewWorkOrderForCustomer);
            View.ReceivePayment -= new EventHandler(View_ReceivePayment);
            View.MergeCustomer -= new EventHandler(View_MergeCustomer);
            View.CustomerGrid.LoadData -= new EventHandler<PaginationEventArgs>(CustomerGrid_LoadData);
            // Unsubscribing by token is what stops the observer from calling into this presenter
            // after Dispose.
            ObserverHelper.GetEvent<RecordChangedEvent<DorlaBex.Service.Common.DTO.Customer>>().Unsubscribe(_customerToken);
            ObserverHelper.GetEvent<RecordChangedEvent<DorlaBex.Service.Common.DTO.Payment>>().Unsubscribe(_paymentToken);
        }
        private void OnAddCustomer()
        {
            try
            {
                // The busy flag is reset in finally, so a failing Execute does not leave the
                // application marked busy.
                ApplicationManager.ApplicationBusy(true);
                AddCommand cmd = new AddCommand(ApplicationManager.GetFormDisplayMode(this.View as System.Windows.Forms.Form));
                // Carries the text typed in the search name box into the new customer form as its
                // starting name.
                cmd.CommandInfo = new Common.CommandInfos.CustomerCommandInfo
                {
                    CustomerName = View.SearchCustomer.CustomerName
                };
                ApplicationManager.Manager<ICustomerManager>().Execute(cmd);
            }
            finally
            {
                ApplicationManager.ApplicationBusy(false);
            }
        }

        private void OnEditCustomer()
        {
            // Without a selected row there is nothing to edit, so the method returns before
            // setting the busy flag.
            if (View.CustomerGrid.SelectedCustomer == null)
                return;

            try
            {
                ApplicationManager.ApplicationBusy(true);
                ApplicationManager.Manager<ICustomerManager>().Execute(new EditCommand(
                    new CustomerCommandInfo
                    {
                        UniqueId = View.CustomerGrid.SelectedCustomer.Id,
                    }, ApplicationManager.GetFormDisplayMode(this.View as System.Windows.Forms.Form)));
            }
            finally
            {
                ApplicationManager.ApplicationBusy(false);
            }
        }

        private void OnDeleteCustomer()
        {
            CustomerSummary selected = View.CustomerGrid.SelectedCustomer;
            if (selected != null)
            {
                // The delete is only sent after the user answers Yes; any other answer leaves the
                // record alone.
                if (ApplicationManager.MessageShowYesNo("Are you sure you want to delete this record?", "Delete Customer") == System.Windows.Forms.DialogResult.Yes)
                {
                    try
                    {
                        ApplicationManager.ApplicationBusy(true);
                        // The service delete and the list update run inside the callback handed to
                        // the manager along with the command.
                        ApplicationManager.Manager<ICustomerManager>().Execute(new DeleteCommand(selected.Id), c =>
                        {
                            DeleteCustomerResponse response = Agent.AccountReceivableService.DeleteCustomer(new DeleteCustomerRequest { CustomerId = selected.Id });
                            if (response.Success)
                            {
                                try
                                {
                                    // Binding is suspended while the row is removed; the finally
                                    // resumes it and refreshes header, buttons and selection even
                                    // if the removal throws.
                                    View.CustomerGrid.BeginDataBinding();
                                    SyncrhonizeList<CustomerSummary>(_customers, new CustomerSummary[]{ selected}, RecordState.Delete);
                                }
                                finally
                                {
                                    View.CustomerGrid.EndDataBinding();
                                    OnCustomerLoadCompleted();
                                }
                            }
                            else
                            {
                                // On failure the list is left unchanged and the service message is
                                // shown.
                                ApplicationManager.MessageShowWarning(response.Message, "Unable to delete customer");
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

        
        #endregion

        /// <summary>
        /// Runs on a background thread for each customer change event and acts only when
        /// WithinTheCriteria accepts the changed records.
        /// </summary>
        private void OnCustomerChanged(RecordChangedEventArgs<DorlaBex.Service.Common.DTO.Customer> args)
        {
            if (WithinTheCriteria(args.Records.AsQueryable()))
            {
                CustomerSummary[] customers = new CustomerSummary[0];
                if (args.RecordState == RecordState.Delete)
                    customers = args.Records.Select(x => new CustomerSummary { Id = x.Id }).ToArray();
                else
                {
                    // Added or modified customers are fetched again as summaries so the row shows
                    // the service's computed values, and the first changed record becomes the row
                    // to select.
                    customers = GetCustomerSummary(args.Records.Select(x=>x.Id).ToArray() );
                    _currentSelectedId = args.Records.FirstOrDefault().Id;
                }
                    
                View.CustomerGrid.BeginDataBinding();
                SyncrhonizeList<CustomerSummary>(_customers, customers, args.RecordState);
                View.CustomerGrid.EndDataBinding();
                // Reselects the changed row after binding resumes.
                if (_currentSelectedId.HasValue)
                    View.CustomerGrid.CurrentRow = _currentSelectedId.Value;
                OnCustomerLoadCompleted();
                // The outstanding total is recalculated from the updated rows.
                DisplayTotalOutstandingBalance();
            }
        }

        /// <summary>
        /// Refreshes only customers already loaded: payments for entities A and B when only B is in
        /// the list give ids [B], so B alone is fetched, updated as Modified and selected.
        /// </summary>
        private void OnPaymentChanged(RecordChangedEventArgs<Qualetec.DorlaBex.Service.Common.DTO.Payment> args)
        {
            List<Guid> entityIds = args.Records.Select(x => x.EntityId).ToList();
            List<Guid> ids = _customers.Where(x => entityIds.Contains(x.Id)).Select(x => x.Id).ToList();

            // Payments for customers not on the current page are ignored.
            if (ids.Any())
            {
                CustomerSummary[] customersSummary = GetCustomerSummary(ids.ToArray());
                 _currentSelectedId = ids.FirstOrDefault();
                View.CustomerGrid.BeginDataBinding();
                SyncrhonizeList<CustomerSummary>(_customers, customersSummary, RecordState.Modified);
                View.CustomerGrid.EndDataBinding();
                View.CustomerGrid.CurrentRow = _currentSelectedId.Value;
                OnCustomerLoadCompleted();
                DisplayTotalOutstandingBalance();
            }
        }

        /// <summary>
        /// One service call for all given ids; returns the response's Customers array without
        /// checking Success.
        /// </summary>
        private CustomerSummary[] GetCustomerSummary(Guid[] customerIds)
        {
            FindCustomerSummaryResponse response = Agent.AccountReceivableService.FindCustomerSummary(new FindCustomerSummaryRequest { CustomerIds = customerIds });
            return response.Customers;
        }

        #region View Event Handlers

        private void OnSearch(object sender, EventArgs e)
        {
            SearchCustomers();
        }

        /// <summary>
        /// Grid paging or sorting asks for a page: the running load is stopped and the list emptied
        /// before the requested page is fetched.
        /// </summary>
        private void CustomerGrid_LoadData(object sender, PaginationEventArgs e)
        {
            DisposeObserver();
            _customers.Clear();
            OnSearchCustomer(e);
        }

        #endregion

        /// <summary>
        /// A new search always starts at page 1 with the grid's current sort.
        /// </summary>
        private void SearchCustomers()
        {
            DisposeObserver();
            _customers.Clear();
            // Paging is reset so the pager does not keep a page number from the previous search.
            View.CustomerGrid.ResetPaging();
            // Binding is suspended here and resumed by the EndDataBinding at the end of
            // OnCustomerLoadCompleted.
            View.CustomerGrid.BeginDataBinding();
            OnSearchCustomer(new PaginationEventArgs(1, PageSize)
            {
                SortOrder = View.CustomerGrid.SortOrder,
                SortedMember = View.CustomerGrid.SortedMember
            });
        }

        private void OnSearchCustomer(PaginationEventArgs args)
        {
            // GetAllCustomers is an iterator, so the service call runs only when the default
            // scheduler starts enumerating it, off the UI thread.
            _observable = GetAllCustomers(args).ToObservable(Scheduler.Default)
                .TakeUntil(_clearClicked)
                .Buffer(BufferSize)
                .ObserveOn(Scheduler.Default)
                .Finally(() =>
                {
                })
                .Subscribe(loadedData =>
                {
                    // Each batch of up to BufferSize summaries is appended to the bound list as it
                    // arrives.
                    _customers.AddRange(loadedData);
                }, exception =>
                {
                    // A failed search, including the exception GetAllCustomers throws when Success
                    // is false, shows its message and still runs the completion steps so header,
                    // buttons and binding are restored.
                    ApplicationManager.MessageShowWarning(exception.Message, "Unable to load customers");
                    OnCustomerLoadCompleted();
                }, OnCustomerLoadCompleted);

        }

        /// <summary>
        /// Applies one flag to all six per-customer actions at once.
        /// </summary>
        private void SetupCommandActions(bool allow)
        {
            View.AllowNewInvoice = allow;
            View.AllowNewQuote = allow;
            View.AllowNewWorkOrder = allow;
            View.AllowReceivePayment = allow;
            View.AllowNewCreditNote = allow;
            View.AllowMergeCustomr = allow;
        }

        protected virtual void OnCustomerLoadCompleted()
        {
            if (_customers == null)
                return;   // the screen closed while a load ran: closing ends the load, on a pool thread, after Dispose
            // Header shows the name with the total match count, e.g. "Manage Customer (120)" when
            // 120 rows match even though one page holds 50.
            View.HeaderText(string.Format("{0} ({1})", this.ViewTextHeaderName, _totalRows));
            // Edit, delete and the per-customer actions are enabled only while the list has at
            // least one row.
            View.AllowEdit = View.AllowDelete =_customers.Any();
            SetupCommandActions(_customers.Any());
            if (_currentSelectedId.HasValue)
                View.CustomerGrid.CurrentRow = _currentSelectedId.Value;
            else
                View.CustomerGrid.SelectFirstRow(); 
            View.CustomerGrid.TotalRecords = _totalRows;
            // Resumes binding suspended by SearchCustomers or by a change handler.
            View.CustomerGrid.EndDataBinding();
        }

        private void DisplayTotalOutstandingBalance()
        {
            // Sums Balance over the loaded rows only, so with paging it covers the current page,
            // not every match.
            View.CustomerGrid.TotalOutstandingBalance = this._customers.Sum(c => c.Balance);
        }

        /// <summary>
        /// Runs lazily: nothing is requested until the sequence is enumerated, and a failed
        /// response is raised as an exception to the subscriber.
        /// </summary>
        private IEnumerable<CustomerSummary> GetAllCustomers(PaginationEventArgs args)
        {
            FindCustomerSummaryRequest request = CreateRequest(args);
            FindCustomerSummaryResponse response = null;
            response = Agent.AccountReceivableService.FindCustomerSummary(request);
            if (!response.Success)
                throw new Exception(response.Message);

            this._totalRows = response.TotalRows;

            CustomerSummary[] customers = response.Customers;
            // Rows are yielded one by one so Buffer can group them into batches.
            for (int i = 0; i < customers.Length; i++)
            {
                CustomerSummary cus = customers[i];
                yield return cus;
            }
        }

        /// <summary>
        /// Page 0 is treated as page 1; page 3 with size 50 gives Skip 100 and Take 50. Args.Page
        /// is changed in place.
        /// </summary>
        private FindCustomerSummaryRequest CreateRequest(PaginationEventArgs args)
        {
            if (args.Page == 0)
                args.Page = 1;
            FindCustomerSummaryRequest request = new FindCustomerSummaryRequest
            {
                Paging = new Paging
                {
                    Skip = (args.Page - 1) * args.PageSize,
                    Take = args.PageSize,
                    Descending = args.SortOrder == System.Windows.Forms.SortOrder.Descending,
                    OrderBy = args.SortedMember
                },
                CustomerCode = View.SearchCustomer.CustomerCode,
                CustomerName = View.SearchCustomer.CustomerName,
                SalesTransaction = View.SearchCustomer.SalesTransaction,
                BalanceOverdue = View.SearchCustomer.BalanceDue,
                IncludeInActive = View.SearchCustomer.IncludeInActive,
                FilterDateType = View.SearchCustomer.DateTypeFilter,
                DatePeriod = View.SearchCustomer.Period,
                StartDate = View.SearchCustomer.StartDate,
                EndDate = View.SearchCustomer.EndDate
            };
            return request;
        }

        #region Event Handlers

        /// <summary>
        /// Opens a modeless new invoice form fixed to the selected customer; the customer cannot be
        /// changed there and the form closes after saving.
        /// </summary>
        private void View_NewInvoiceForCustomer(object sender, EventArgs e)
        {
            CustomerSummary selectedCustomer = View.CustomerGrid.SelectedCustomer;
            if (selectedCustomer != null)
            {
                try
                {
                    ApplicationManager.ApplicationBusy(true);
                    ApplicationManager
                        .Manager<IInvoiceManager>()
                        .Execute(
                                    new AddCommand(SavingType.SaveAndClose, FormModal.Modeless, new Common.CommandInfos.InvoiceCommandInfo
                                    {
                                        AllowEditCustomer = false,
                                        CustomerId = selectedCustomer.Id
                                    })
                                 );
                }
                finally
                {
                    ApplicationManager.ApplicationBusy(false);
                }
            }
        }

        /// <summary>
        /// Same flow as a new invoice, through the work order manager.
        /// </summary>
        private void View_NewWorkOrderForCustomer(object sender, EventArgs e)
        {
            CustomerSummary selectedCustomer = View.CustomerGrid.SelectedCustomer;
            if (selectedCustomer != null)
            {
                try
                {
                    ApplicationManager.ApplicationBusy(true);
                    ApplicationManager
                        .Manager<IWorkOrderManager>()
                        .Execute(
                                    new AddCommand(SavingType.SaveAndClose, FormModal.Modeless, new Common.CommandInfos.WorkOrderCommandInfo
                                    {
                                        AllowEditCustomer = false,
                                        CustomerId = selectedCustomer.Id
                                    })
                                 );
                }
                finally
                {
                    ApplicationManager.ApplicationBusy(false);
                }
            }
        }

        /// <summary>
        /// Same flow as a new invoice, through the quote manager.
        /// </summary>
        private void View_NewQuoteForCustomer(object sender, EventArgs e)
        {
            CustomerSummary selectedCustomer = View.CustomerGrid.SelectedCustomer;
            if (selectedCustomer != null)
            {
                try
                {
                    ApplicationManager.ApplicationBusy(true);
                    ApplicationManager
                        .Manager<IQuoteManager>()
                        .Execute(
                                    new AddCommand(SavingType.SaveAndClose, FormModal.Modeless, new Common.CommandInfos.QuoteCommandInfo
                                    {
                                        AllowEditCustomer = false,
                                        CustomerId = selectedCustomer.Id
                                    })
                                 );
                }
                finally
                {
                    ApplicationManager.ApplicationBusy(false);
                }
            }
        }

        /// <summary>
        /// Uses the invoice manager with InvoiceType set to CreditNote, so the credit note opens in
        /// the invoice form for the selected customer.
        /// </summary>
        private void View_NewCreditNote(object sender, EventArgs e)
        {
            CustomerSummary selectedCustomer = View.CustomerGrid.SelectedCustomer;
            if (selectedCustomer != null)
            {
                try
                {
                    ApplicationManager.ApplicationBusy(true);
                    ApplicationManager
                        .Manager<IInvoiceManager>()
                        .Execute(
                                    new AddCommand(SavingType.SaveAndClose, FormModal.Modeless, new Common.CommandInfos.InvoiceCommandInfo
                                    {
                                        AllowEditCustomer = false,
                                        CustomerId = selectedCustomer.Id,
                                        InvoiceType = TordeMex.InvoiceType.CreditNote
                                    })
                                 );
                }
                finally
                {
                    ApplicationManager.ApplicationBusy(false);
                }
            }
        }

        /// <summary>
        /// The payment form gets the customer's Id as EntityId, the field OnPaymentChanged later
        /// matches against loaded customer Ids.
        /// </summary>
        private void View_ReceivePayment(object sender, EventArgs e)
        {
            CustomerSummary selectedCustomer = View.CustomerGrid.SelectedCustomer;
            if (selectedCustomer != null)
            {
                try
                {
                    ApplicationManager.ApplicationBusy(true);
                    ApplicationManager
                        .Manager<IReceivePaymentManager>()
                        .Execute(
                                    new AddCommand(SavingType.SaveAndClose, FormModal.Modeless, new Common.CommandInfos.PaymentCommandInfo
                                    { 
                                        EntityId = selectedCustomer.Id
                                    })
                                 );
                }
                finally
                {
                    ApplicationManager.ApplicationBusy(false);
                }
            }
        }

        private void View_MergeCustomer(object sender, EventArgs e)
        {
            CustomerSummary selectedCustomer = View.CustomerGrid.SelectedCustomer;
            if (selectedCustomer == null)
                return;
            // Shown as a modal dialog owned by the view; the using disposes it once ShowDialog
            // returns.
            using (MergeCustomerForm frm = new MergeCustomerForm())
            {
                frm.CustomerControl.CustomerToMergeFromId = selectedCustomer.Id;
                frm.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
                frm.PrepareView();
                frm.ShowDialog(this.View as System.Windows.Forms.Form);
            }
        }


        /// <summary>
        /// Stops a running load when the view starts closing, before Dispose runs.
        /// </summary>
        public override void ViewClosing()
        {
            DisposeObserver();
        }

        /// <summary>
        /// Setting the field to null makes repeated calls harmless, since they are made by
        /// searches, paging, closing and Dispose.
        /// </summary>
        private void DisposeObserver()
        {
            if (_observable != null)
            {
                _observable.Dispose();
                _observable = null;
            }
        }
        /// <summary>
        /// Order matters: handlers are removed first so no new events arrive, the load is stopped,
        /// and the list is nulled last so a load that still completes hits the null check in
        /// OnCustomerLoadCompleted.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                RemoveEventHandlers();
                _commandInfo = null;
                DisposeObserver();
                _customers = null;
            }

            base.Dispose(disposing);
        }
        #endregion
    }
}
