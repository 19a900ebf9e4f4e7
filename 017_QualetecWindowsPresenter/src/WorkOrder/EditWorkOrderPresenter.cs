/*
 * Drives the edit screen for one existing work order. PreparePresenter reloads the order, sets the
 * screen's mode and permissions from its status, and subscribes to change broadcasts.
 * InitializeData then starts background loads that fill the line-item and mechanic lists, which
 * the grids are bound to. Record-changed events from other screens patch those same lists,
 * remember which line-item row to reselect, and reload the order so its totals stay current.
 * Dispose unhooks the subscriptions and cancels any load still running.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.DorlaBex.Service.Contracts;
using Qualetec.Observer;
using Qualetec.Observer.EventArgs;
using Qualetec.Observer.EventNotification;
using Qualetec.Windows.Args;
using Qualetec.Windows.Common;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Controls;
using Qualetec.Windows.View;
using Qualetec.Windows.View.WorkOrder;

namespace Qualetec.Windows.Presenter.WorkOrder
{
    using LineItem = Qualetec.DorlaBex.Service.Common.DTO.LineItem;
    public class EditWorkOrderPresenter : WorkOrderPresenter
    {
        #region Fields

        private AsyncBindingList<LineItem> _lineItems;
        private AsyncBindingList<EmployeeJob> _employeeJobs;
        /// <summary>
        /// Tokens returned by Subscribe; RemoveEventHandlers needs them to unsubscribe the same
        /// handlers.
        /// </summary>
        private SubscriptionToken _lineItemToken;
        private SubscriptionToken _employeeJobToken;
        /// <summary>
        /// Subscriptions for the background loads, kept so DisposeObservers can stop them if the
        /// screen closes while rows are still arriving.
        /// </summary>
        private IDisposable _lineItemObserver, _mechanicObserver;
        /// <summary>
        /// Line-item row to select after a reload or sync. OnLineItemChanged sets it and OnLoaded
        /// reads it; null means select the first row.
        /// </summary>
        private Guid? _currentSelectedId;

        #endregion

        #region Events

        public override event ExecuteItemHandler Executed;

        #endregion

        #region Constructor

        public EditWorkOrderPresenter(IWorkOrderView view, WorkOrderCommandInfo commandInfo)
            : base(view, commandInfo)
        {

        }

        #endregion

        #region Public Methods

        public override void PreparePresenter()
        {
            // The order is fetched first because the status check and everything bound below read
            // it.
            WorkOrder = GetWorkOrder();
            // Only statuses 1 and 2 leave the order editable; any other value, such as 3, gives
            // false and the form switches to view mode.
            bool isOpenOrInProgress = WorkOrder.StatusId == 1 || WorkOrder.StatusId == 2;

            // The lists are created before handlers are hooked and data is loaded, because both
            // write into them.
            _lineItems = View.WorkOrderControl.LineItemsControl.CreateSource();
            _employeeJobs = View.WorkOrderControl.MechanicControl.CreateSource();

            // This only ever locks the form; an editable order keeps whatever mode the view
            // already has.
            if (!isOpenOrInProgress)
                View.FormMode = FormMode.View;
            
            // Purchase orders and new lines follow the form mode, field edits follow the status
            // alone, and sending stays allowed even for a closed order.
            View.AllowCreatePurchaseOrder = !(View.FormMode == FormMode.View);
            View.WorkOrderControl.LineItemsControl.AllowAdd = !(View.FormMode == FormMode.View);
            View.AllowSendWorkOrder = true;
            View.AllowModifyField = isOpenOrInProgress;

            AddEventHandlers();
            base.PreparePresenter();
        }

        protected override void InitializeData()
        {
            try
            {
                // The finally block makes EndDataBinding run even if loading throws. The list
                // loads started inside only begin here and finish later on other threads.
                View.BeginDataBinding();
                InitializeWorkOrderData();
                base.InitializeData();
                PopulateLineItems();
                PopulateAssignedEmployees();
                SetTitle();
            }
            finally
            {
                View.EndDataBinding();
            }
        }

        protected override bool Execute()
        {
            // The whole WorkOrder is sent. On failure a warning is shown and false is returned.
            var result = Agent.AccountReceivableService.UpdateWorkOrder(new UpdateWorkOrderRequest() { WorkOrder = WorkOrder });
            if (!result.Success)
                ApplicationManager.MessageShowWarning(result.Message, string.Format("Unable to save {0}", "WorkOrder"));
            return result.Success;
        }

        protected override void OnSaved()
        {
            // Executed carries the saved order's id. The Modified broadcast then lets other
            // screens that observe work orders refresh.
            if (Executed != null)
                Executed(WorkOrder.Id);
            NotifyChanged(RecordState.Modified);
        }

        protected override void SetTitle()
        {
            // For example, a completed order gives "Edit Work Order -- <number> -- Completed".
            View.Title = string.Format("{0} -- {1} -- {2}", "Edit Work Order", WorkOrder.WorkOrderNumber, GetWorkOrderStatus());
        }

        #endregion

        #region Private Methods

        private void AddEventHandlers()
        {
            View.WorkOrderControl.DataNeeded += WorkOrderControl_DataNeeded;
            View.GetingCustomProperty += View_GetingCustomProperty;

            // Line-item changes are delivered on the UI thread because the handler moves the grid
            // selection. Mechanic changes come on a background thread and only touch the list and
            // AllowDelete.
            _lineItemToken = ObserverHelper.GetEvent<RecordChangedEvent<LineItem>>()
                                    .Subscribe(OnLineItemChanged, Qualetec.Observer.ThreadOption.UIThread);

            _employeeJobToken = ObserverHelper.GetEvent<RecordChangedEvent<EmployeeJob>>()
                                   .Subscribe(OnAssignedEmployeeChanged, Qualetec.Observer.ThreadOption.BackgroundThread);
        }

        private void RemoveEventHandlers()
        {
            View.WorkOrderControl.DataNeeded -= WorkOrderControl_DataNeeded;
            View.GetingCustomProperty -= View_GetingCustomProperty;

            ObserverHelper.GetEvent<RecordChangedEvent<LineItem>>().Unsubscribe(_lineItemToken);
            ObserverHelper.GetEvent<RecordChangedEvent<EmployeeJob>>().Unsubscribe(_employeeJobToken);
        }
        private void PopulateLineItems()
        {
            // Clearing first keeps a reload from duplicating rows. The BeginDataBinding below is
            // paired with EndDataBinding in OnLoaded, which runs when the load completes.
            _lineItems.Clear();
            View.WorkOrderControl.LineItemsControl.BeginDataBinding();
            bool loadCompleted = false;

            // ToObservable on Scheduler.Default enumerates GetAllLineItems on the thread pool, so
            // the service call runs off the UI thread and each line is added as it arrives.
            // Finally runs after completion, error or disposal, and enables edit and delete only
            // when rows exist and the form is not in view mode.
            _lineItemObserver = GetAllLineItems().ToObservable(Scheduler.Default)
                                   .ObserveOn(Scheduler.Default)
                                   .Finally(() =>
                                   {
                                       if (!loadCompleted)
                                           View.WorkOrderControl.LineItemsControl.EndDataBinding();
                                       View.WorkOrderControl.LineItemsControl.AllowEdit =
                                             _lineItems.Any() && !(View.FormMode == FormMode.View);
                                       View.WorkOrderControl.LineItemsControl.AllowDelete = _lineItems.Any() && !(View.FormMode == FormMode.View);                                       
                                   })
                                   .Subscribe(item => _lineItems.Add(item),
                                     ex => ApplicationManager.MessageShowWarning(ex.Message, "Unable to load line items"),
                                       () => { loadCompleted = true; OnLoaded(); });
        }

        /// <summary>
        /// Called only when the load completes. It restores the remembered row, or clears the
        /// selection and picks the first row.
        /// </summary>
        private void OnLoaded()
        {
            View.WorkOrderControl.LineItemsControl.EndDataBinding();
            if (_currentSelectedId != null)
                View.WorkOrderControl.LineItemsControl.CurrentRow = _currentSelectedId.Value;
            else
            {
                View.WorkOrderControl.LineItemsControl.CurrentRow = Guid.Empty;
                View.WorkOrderControl.LineItemsControl.SelectFirstRow();
            }
        }

        private void PopulateAssignedEmployees()
        {
            _employeeJobs.Clear();
            // Same pattern as the line items, but with no completion callback. Finally enables
            // mechanic deletion only when at least one assignment was loaded.
            _mechanicObserver = GetAllAssignedEmployees().ToObservable(Scheduler.Default)
                                   .ObserveOn(Scheduler.Default)
                                   .Finally(() =>
                                   {
                                       View.WorkOrderControl.MechanicControl.AllowDelete = _employeeJobs.Any();
                                   })
                                   .Subscribe(ej => _employeeJobs.Add(ej),
                                   ex => ApplicationManager.MessageShowWarning(ex.Message, "Unable to load assigned mechanincs"));
        }
        /// <summary>
        /// As an iterator, nothing here runs until the observable enumerates it. A failed response
        /// throws at that point and reaches the subscriber's error handler as a warning.
        /// </summary>
        private IEnumerable<LineItem> GetAllLineItems()
        {
            var lineItemService = Agent.LineItemService;
            var response = lineItemService.FindLineItem(new FindLineItemRequest() {
                ActionId = WorkOrder.Id
            });
            if (!response.Success)
                throw new Exception(response.Message);
            foreach (var li in response.LineItems)
                yield return li;
        }

        private IEnumerable<EmployeeJob> GetAllAssignedEmployees()
        {
            var response = Agent.AccountReceivableService.FindEmployeeJob(new FindEmployeeJobRequest() { JobId = WorkOrder.Id });
            if (!response.Success)
                throw new Exception(response.Message);
            foreach (var emp in response.EmployeeJobs)
                yield return emp;
        }

        private void WorkOrderControl_DataNeeded(Dictionary<Qualetec.DorlaBex.Service.Common.DTO.WorkOrder, LineItem[]> dataHolder)
        {
            // Hands the view the current order with a snapshot of the loaded lines. Dictionary.Add
            // throws if the caller already put this order in the dictionary.
            dataHolder.Add(WorkOrder, _lineItems.ToArray());
        }

        private void View_GetingCustomProperty(CustomPropertyEventArgs args)
        {
            // Property names not listed leave args.Value unchanged.
            switch (args.PropertyName)
            {
                case "EmailToAddress":
                    args.Value = GetCustomerEmailAddress();
                    break;
                case "ObjectId":
                    args.Value = WorkOrder.Id;
                    break;
            }
        }

        private string GetCustomerEmailAddress()
        {
            // Looks up the order's customer and returns the first non-blank e-mail. It returns
            // null when the call fails or no record has an address.
            var response = Agent.AccountReceivableService.FindCustomerSummary(new FindCustomerSummaryRequest()
            {
                CustomerIds = new Guid[] { WorkOrder.CustomerId }
            });

            if (response.Success)
            {
                var customer = response.Customers.FirstOrDefault(e => !string.IsNullOrWhiteSpace(e.Email));
                if (customer != null)
                    return customer.Email;
            }
            return null;
        }

        private void OnLineItemChanged(RecordChangedEventArgs<LineItem> args)
        {
            // Broadcasts that contain no line of this order are ignored.
            if (args.Records.Any(li => li.ActionId == WorkOrder.Id))
            {
                if (args.RecordState == RecordState.Deleted)
                {
                    // For a delete, the row to select is computed before the sync, while the grid
                    // still holds the deleted row. If none is found, the previous selection is
                    // kept.
                    var item = Utilities.GetItemToSelect<LineItem>(args.Records.FirstOrDefault(), View.WorkOrderControl.LineItemsControl.LineItems);
                    if (item != null)
                        _currentSelectedId = item.Id;
                }
                else
                    _currentSelectedId = args.Records.FirstOrDefault().Id;

                View.WorkOrderControl.LineItemsControl.BeginDataBinding();
                Utilities.SyncrhonizeList(_lineItems, args.Records, args.RecordState, Utilities.UpdateExistingRecord);
                View.WorkOrderControl.LineItemsControl.EndDataBinding();
                // GetValueOrDefault gives Guid.Empty when no row was ever chosen.
                View.WorkOrderControl.LineItemsControl.CurrentRow = _currentSelectedId.GetValueOrDefault();

                View.WorkOrderControl.LineItemsControl.AllowEdit = _lineItems.Any() && !(View.FormMode == FormMode.View);
                View.WorkOrderControl.LineItemsControl.AllowDelete = _lineItems.Any() && !(View.FormMode == FormMode.View);
                // The order is reloaded so totals reflect the changed lines, then re-broadcast as
                // modified.
                UpdateWorkOrder();
            }
        }      

        private void OnAssignedEmployeeChanged(RecordChangedEventArgs<EmployeeJob> args)
        {
            if (args.Records.Any(ej => ej.JobId == WorkOrder.Id))
            {
                if (args.RecordState == RecordState.Added)
                {
                    // Added records whose EmployeeId is already listed are dropped. For example, a
                    // list holding A with an event carrying A and B adds only B.
                    var items = args.Records.Where(r => !_employeeJobs.Select(ej => ej.EmployeeId).Contains(r.EmployeeId));
                    Utilities.SyncrhonizeList(_employeeJobs, items.ToList(), args.RecordState, Utilities.UpdateExistingRecord);
                }
                else
                {
                    // Every non-added state, including modified, removes the assignments with
                    // matching EmployeeIds.
                    var ids = args.Records.Select(ej => ej.EmployeeId);
                    _employeeJobs.RemoveAll(ej => ids.Contains(ej.EmployeeId));
                }
                View.WorkOrderControl.MechanicControl.AllowDelete = _employeeJobs.Count > 0;
            }
        }

        private void UpdateWorkOrder()
        {
            // Replaces the order object outright, then recomputes its totals from the fresh copy.
            WorkOrder = GetWorkOrder();
            InitializeWorkOrderTotal();
            NotifyChanged(RecordState.Modified);
        }

        private string GetWorkOrderStatus()
        {
            string status = "";
            // Two statuses get display text; any other status shows its enum name.
            switch ((TordeMex.WorkOrderStatus)WorkOrder.StatusId)
            {
                case TordeMex.WorkOrderStatus.ApprovedInProgress:
                    status = "In Progress";
                    break;
                case TordeMex.WorkOrderStatus.Completed:
                    status = "Completed";
                    break;
                default:
                    status = ((TordeMex.WorkOrderStatus)WorkOrder.StatusId).ToString();
                    break;
            }
            return status;
        }


        #region Dispose

        protected override void Dispose(bool disposing)
        {
            // Event handlers are removed only on an explicit dispose, but the load subscriptions
            // are stopped in both cases.
            if (disposing)
                RemoveEventHandlers();
            DisposeObservers();
            base.Dispose(disposing);
        }

        private void DisposeObservers()
        {
            if (_lineItemObserver != null)
                _lineItemObserver.Dispose();
            // The fields are nulled so a second DisposeObservers call does nothing.
            _lineItemObserver = null;
            if (_mechanicObserver != null)
                _mechanicObserver.Dispose();
            _mechanicObserver = null;
        }
        #endregion

        #endregion

    }
}
