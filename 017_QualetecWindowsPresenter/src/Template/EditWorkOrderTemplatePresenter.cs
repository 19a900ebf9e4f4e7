/*
 * Edits an existing work-order template. InitializeData loads the template, fills the line-item
 * grid from a background sequence and subscribes to line-item change events on the UI thread. Each
 * change that touches this template is merged into the bound list, the grid selection is restored,
 * and the template is reloaded so its totals refresh. Execute sends the update to the service, and
 * OnSaved raises Executed and broadcasts a modification. Dispose unsubscribes from the event and
 * disposes the load subscription.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Observer;
using Qualetec.Observer.EventArgs;
using Qualetec.Observer.EventNotification;
using Qualetec.Windows.Commands;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Common;
using Qualetec.Windows.Controls;
using Qualetec.Windows.View;

namespace Qualetec.Windows.Presenter.Template
{
    using LineItem = Qualetec.DorlaBex.Service.Common.DTO.LineItem;
    public class EditWorkOrderTemplatePresenter : WorkOrderTemplatePresenter
    {
        private AsyncBindingList<LineItem> _lineItems;
        private IDisposable _lineItemObserver;
        private SubscriptionToken _lineItemToken;
        private Guid? _currentSelectedId;

        public override event ExecuteItemHandler Executed;

        public EditWorkOrderTemplatePresenter(Command command, CommandTemplateInfo commandInfo)
            : base(command, commandInfo)
        {
        }

        protected override void InitializeData()
        {
            // The finally block calls EndDataBinding even if loading or binding throws.
            try
            {
                WorkOrderTemplate = GetWorkOrder();
                // The list must exist before PopulateLineItems clears it and before change events
                // are merged into it.
                _lineItems = View.TemplateControl.LineItemsControl.CreateSource();
                View.BeginDataBinding();
                InitializeWorkOrderTemplate();
                PopulateLineItems();
                // Handlers are added only after the list and template are set up, so an event
                // never reaches an unbuilt list.
                AddEventHandlers();
                base.InitializeData();
            }
            finally
            {
                View.EndDataBinding();
            }
        }

        protected override bool Execute()
        {
            // Returns true only when the service reports success. On failure it shows the service
            // message as a warning and returns false.
            var response = Agent.AccountReceivableService.UpdateWorkOrderTemplate(new UpdateWorkOrderTemplateRequest { WorkOrderTemplate = WorkOrderTemplate });

            if (!response.Success)
            {
                ApplicationManager.MessageShowWarning(response.Message, @"Qualetec workshop");
            }

            return response.Success;
        }

        protected override void OnSaved()
        {
            // The null check skips the event when nothing has subscribed. Subscribers receive the
            // saved template's Id.
            if (Executed != null) Executed(WorkOrderTemplate.Id);
            NotifyChanged(RecordState.Modified);
        }

        protected override void SetTitle()
        {
            View.Title = string.Format("Edit Work Order Template -- {0} -- {1}", WorkOrderTemplate.WorkOrderNumber, WorkOrderTemplate.Description);
        }

        private void PopulateLineItems()
        {
            _lineItems.Clear();
            View.TemplateControl.LineItemsControl.BeginDataBinding();
            // GetAllLineItems is lazy, so the service call runs on the default scheduler when the
            // subscription starts, not here. A failed response throws during enumeration and
            // reaches the error handler. Finally runs after either completion or error, and it
            // enables edit and delete only when items exist and the form is not in view mode.
            _lineItemObserver = GetAllLineItems().ToObservable(Scheduler.Default)
                .ObserveOn(System.Threading.SynchronizationContext.Current)
                .Finally(() =>
                {
                    View.TemplateControl.LineItemsControl.AllowEdit = _lineItems.Any() && View.FormMode != FormMode.View;
                    View.TemplateControl.LineItemsControl.AllowDelete = _lineItems.Any() && View.FormMode != FormMode.View;
                })
                .Subscribe(
                item => _lineItems.Add(item),
                ex =>
                {
                    View.TemplateControl.LineItemsControl.EndDataBinding();
                    ApplicationManager.MessageShowWarning(ex.Message, @"Unable to load line items");
                }, OnLoaded);
        }

        /// <summary>
        /// Runs on successful completion. It closes the grid binding opened in PopulateLineItems,
        /// then restores the row remembered from the last change. If no row is remembered, it
        /// clears the current row and selects the first.
        /// </summary>
        private void OnLoaded()
        {
            View.TemplateControl.LineItemsControl.EndDataBinding();
            if (_currentSelectedId != null)
            {
                View.TemplateControl.LineItemsControl.CurrentRow = _currentSelectedId.Value;
            }
            else
            {
                View.TemplateControl.LineItemsControl.CurrentRow = Guid.Empty;
                View.TemplateControl.LineItemsControl.SelectFirstRow();
            }
        }

        /// <summary>
        /// As an iterator, none of this body runs until the sequence is enumerated.
        /// </summary>
        private IEnumerable<LineItem> GetAllLineItems()
        {
            var response = Agent.LineItemService.FindLineItem(new FindLineItemRequest { ActionId = WorkOrderTemplate.Id });
            if (!response.Success)
            {
                throw new Exception(response.Message);
            }

            foreach (var lineItem in response.LineItems)
            {
                yield return lineItem;
            }

        }

        private void AddEventHandlers()
        {
            // The token is kept so RemoveEventHandlers can unsubscribe this exact handler.
            _lineItemToken = ObserverHelper.GetEvent<RecordChangedEvent<LineItem>>()
                .Subscribe(OnLineItemChanged, ThreadOption.UiThread);
        }

        private void RemoveEventHandlers()
        {
            ObserverHelper.GetEvent<RecordChangedEvent<LineItem>>().Unsubscribe(_lineItemToken);
        }

        private void OnLineItemChanged(RecordChangedEventArgs<LineItem> args)
        {
            // Events are handled only when at least one record carries this template's Id as its
            // ActionId.
            if (args.Records.Any(li => li.ActionId == WorkOrderTemplate.Id))
            {
                if (args.RecordState == RecordState.Added)
                {
                    // For an addition, the row to select comes from GetItemToSelect. If it returns
                    // null, the previously remembered row stays selected.
                    var recordToSelect = Utilities.GetItemToSelect(args.Records.FirstOrDefault(), View.TemplateControl.LineItemsControl.LineItems);

                    if (recordToSelect != null)
                    {
                        _currentSelectedId = recordToSelect.Id;
                    }
                }
                else
                {

                    // For any other state, the first changed record's row is remembered.
                    _currentSelectedId = args.Records.FirstOrDefault().Id;
                }

                View.TemplateControl.LineItemsControl.BeginDataBinding();

                Utilities.SyncrhonizeList(_lineItems, args.Records, args.RecordState, Utilities.UpdateExistingRecord);

                View.TemplateControl.LineItemsControl.EndDataBinding();

                // GetValueOrDefault yields Guid.Empty when no row has been remembered.
                View.TemplateControl.LineItemsControl.CurrentRow = _currentSelectedId.GetValueOrDefault();

                View.TemplateControl.LineItemsControl.AllowEdit = _lineItems.Any();
                View.TemplateControl.LineItemsControl.AllowDelete = _lineItems.Any();

                UpdateTemplate();
            }
        }

        private void UpdateTemplate()
        {
            // Reloads the template so totals reflect the changed line items, then recomputes the
            // total and broadcasts the modification.
            WorkOrderTemplate = GetWorkOrder();
            InitializeWorkOrderTotal();
            NotifyChanged(RecordState.Modified);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                RemoveEventHandlers();

                if (_lineItemObserver != null)
                {
                    _lineItemObserver.Dispose();
                }

                // Clearing the field means a second Dispose call skips disposing the subscription
                // again.
                _lineItemObserver = null;
            }

            base.Dispose(disposing);
        }
    }
}
