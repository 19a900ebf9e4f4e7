/*
 * Edits an existing invoice template and keeps its line item grid current. InitializeData loads
 * the template, starts a background load of its line items and subscribes to line item change
 * notices. Each notice about this template merges the changed records into the bound list,
 * restores a selection, reloads the template for its totals and announces it as Modified. Dispose
 * drops both the subscription and the load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Contracts;
using Qualetec.Windows.Controls;
using Qualetec.Windows.Commands;
using Qualetec.Windows.Common;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Observer;
using Qualetec.Observer.EventArgs;
using Qualetec.Observer.EventNotification;
using Qualetec.DorlaBex.Service.Common.DTO;

namespace Qualetec.Windows.Presenter.Template
{
    using LineItem = Qualetec.DorlaBex.Service.Common.DTO.LineItem;
    public class EditInvoiceTemplatePresenter : InvoiceTemplatePresenter
    {
        /// <summary>
        /// Bound source of the line item grid. It is filled by the background load and later merged
        /// with change notices.
        /// </summary>
        private AsyncBindingList<LineItem> _lineItems;

        private IDisposable _lineItemObserver;
        private SubscriptionToken _lineItemToken;
        /// <summary>
        /// Line item Id to select after a load or a change. It stays null until the first change
        /// notice, so OnLoaded selects the first row instead.
        /// </summary>
        private Guid? _currentSelectedId;

        public override event ExecuteItemHandler Executed;

        public EditInvoiceTemplatePresenter(Command command, CommandTemplateInfo commandInfo)
            : base(command, commandInfo)
        {
        }

        protected override void InitializeData()
        {
            try
            {
                InvoiceTemplate = GetInvoice();

                _lineItems = View.TemplateControl.LineItemsControl.CreateSource();
                // Binding is suspended while the template and line items are set up. The finally
                // block resumes it even if a step throws.
                View.BeginDataBinding();
                InitializeInvoiceTemplate();

                PopulateLineItems();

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
            var result = ((IInvoiceService)Agent.AccountReceivableService).UpdateInvoiceTemplate(new UpdateInvoiceTemplateRequest
            {
                InvoiceTemplate = InvoiceTemplate,
            });

            if (!result.Success)
            {
                ApplicationManager.MessageShowWarning(result.Message, "Qualetec workshop");
            }

            return result.Success;
        }

        protected override void OnSaved()
        {
            if (Executed != null)
            {
                Executed(InvoiceTemplate.Id);
            }

            NotifyChanged(Observer.RecordState.Modified);
        }

        protected override void SetTitle()
        {
            View.Title = string.Format("Edit Invoice Template -- {0}",
                InvoiceTemplate.Description);
        }

        private void PopulateLineItems()
        {
            _lineItems.Clear();

            View.TemplateControl.LineItemsControl.BeginDataBinding();

            // GetAllLineItems is lazy, so the service call runs on the default scheduler once the
            // subscription starts, not on the calling thread. A failed lookup arrives as an error
            // and only shows a warning.
            _lineItemObserver = GetAllLineItems().ToObservable(Scheduler.Default).ObserveOn(Scheduler.Default).Finally(() =>
            {
                // Finally runs after either completion or an error, so the edit and delete buttons
                // follow whatever was loaded. Both stay off in view mode or when the list is
                // empty.
                View.TemplateControl.LineItemsControl.AllowEdit = _lineItems.Any() && View.FormMode != FormMode.View;
                View.TemplateControl.LineItemsControl.AllowDelete = _lineItems.Any() && View.FormMode != FormMode.View;
            }).Subscribe(item => _lineItems.Add(item), ex =>
            {
                View.TemplateControl.LineItemsControl.EndDataBinding();
                ApplicationManager.MessageShowWarning(ex.Message, "Unable to load line items");
            }, OnLoaded);
        }

        /// <summary>
        /// Completion handler of the load. It ends the grid binding pause begun in
        /// PopulateLineItems and restores the remembered selection, falling back to the first row.
        /// </summary>
        private void OnLoaded()
        {
            View.TemplateControl.LineItemsControl.EndDataBinding();

            if (_currentSelectedId.HasValue)
            {
                View.TemplateControl.LineItemsControl.CurrentRow = _currentSelectedId.Value;
            }
            else
            {
                View.TemplateControl.LineItemsControl.CurrentRow = Guid.Empty;
                View.TemplateControl.LineItemsControl.SelectFirstRow();
            }
        }

        private IEnumerable<LineItem> GetAllLineItems()
        {
            // Line items are matched by ActionId, the same link that OnLineItemChanged filters on.
            var result = Agent.LineItemService.FindLineItem(new FindLineItemRequest
            {
                ActionId = InvoiceTemplate.Id,
            });

            if (!result.Success)
            {
                throw new Exception(result.Message);
            }

            foreach (LineItem lineItem in result.LineItems)
            {
                yield return lineItem;
            }
        }

        private void AddEventHandlers()
        {
            // The token is kept so that RemoveEventHandlers can unsubscribe this exact handler.
            _lineItemToken = ObserverHelper.GetEvent<RecordChangedEvent<LineItem>>().Subscribe(OnLineItemChanged, ThreadOption.UIThread);
        }

        private void RemoveEventHandlers()
        {
            ObserverHelper.GetEvent<RecordChangedEvent<LineItem>>().Unsubscribe(_lineItemToken);
        }

        private void OnLineItemChanged(RecordChangedEventArgs<LineItem> args)
        {
            // Notices about other templates' line items are ignored.
            if (args.Records.Any(li => li.ActionId == InvoiceTemplate.Id))
            {
                if (args.RecordState == RecordState.Deleted)
                {
                    // For a delete, the next selection is chosen before the list is synchronised,
                    // while the deleted record is still among the grid rows. If none is found, the
                    // previous Id is kept.
                    var nextItem = Utilities.GetItemToSelect(args.Records.FirstOrDefault(), View.TemplateControl.LineItemsControl.LineItems);
                    if (nextItem != null)
                    {
                        _currentSelectedId = nextItem.Id;
                    }
                }
                else
                {
                    // For adds and changes, the first changed record becomes the selection.
                    _currentSelectedId = args.Records.FirstOrDefault().Id;
                }

                View.TemplateControl.LineItemsControl.BeginDataBinding();
                Utilities.SyncrhonizeList(_lineItems, args.Records, args.RecordState, Utilities.UpdateExistingRecord<LineItem>);
                View.TemplateControl.LineItemsControl.EndDataBinding();

                View.TemplateControl.LineItemsControl.CurrentRow = _currentSelectedId.GetValueOrDefault();

                View.TemplateControl.LineItemsControl.AllowEdit = _lineItems.Any();
                View.TemplateControl.LineItemsControl.AllowDelete = _lineItems.Any();

                UpdateTemplate();
            }
        }

        private void UpdateTemplate()
        {
            // The template is read again so that its totals reflect the changed line items.
            InvoiceTemplate = GetInvoice();

            InitializeInvoiceTotal();
            NotifyChanged(RecordState.Modified);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Stops notices and the background load from reaching the view after disposal. The
                // field is cleared so a second call skips the dispose.
                RemoveEventHandlers();

                if (_lineItemObserver != null)
                {
                    _lineItemObserver.Dispose();
                }

                _lineItemObserver = null;
            }

            base.Dispose(disposing);
        }
    }
}
