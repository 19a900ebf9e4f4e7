/*
 * Edits an existing quote template: it reloads the template, fills the line-item grid from a
 * background sequence and subscribes to line-item change events. Those events keep the list, the
 * selected row and the totals in step with inserts, updates and deletes made elsewhere.
 * InitializeData must run first, because it creates the list source and the subscription that the
 * later handlers use. Dispose removes both. A successful save raises Executed with the template id
 * and broadcasts an update.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Concurrency;
using System.ComponentModel;

using Qualetec.DorlaBex.Model;
using Qualetec.Windows.Controls;
using Qualetec.Windows.Common;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;

using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.DorlaBex.Service.Contracts;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Commands;
using Qualetec.Windows.CommandInfos;
using Qualetec.DorlaBex.Proxy;
using Qualetec.Observer;
using Qualetec.Observer.EventNotification;
using Qualetec.Windows.View;

namespace Qualetec.Windows.Presenter.Template
{
    using LineItem = Qualetec.DorlaBex.Service.Common.DTO.LineItem;
    public class EditQuoteTemplatePresenter : QuoteTemplatePresenter
    {
        #region "Constructor"
        public EditQuoteTemplatePresenter(Commands.Command command, ICommandInfo commandInfo)
            : base(command, commandInfo)
        {
        }
        #endregion

        #region "Member fields"
        /// <summary>
        /// The bound list comes from the line-items control. The background load fills it and
        /// OnLineItemChanged keeps it in step, and it is set to null on dispose.
        /// </summary>
        private AsyncBindingList<LineItem> _lineItems;
        private IDisposable _lineItemObserver;
        private SubscriptionToken _lineItemToken;
        /// <summary>
        /// Holds the row id to reselect after a load or a change. It stays null until a change
        /// event sets it, so the first load selects the first row.
        /// </summary>
        private Guid? _currentSelectedId;

        #endregion

        #region "Overrided member fields"

        public override event ExecuteItemHandler Executed;

        #endregion

        #region "Overrided methods"

        /// <summary>
        /// PopulateLineItems returns as soon as the subscription starts, so the finally closes only
        /// the form-level binding. The grid's own binding stays open until OnLoaded runs after the
        /// last item.
        /// </summary>
        protected override void InitializeData()
        {
            try
            {
                QuoteTemplate = GetQuote();
                _lineItems = View.TemplateControl.LineItemsControl.CreateSource();
                View.BeginDataBinding();
                InitializeQuoteTemplate();
                PopulateLineItems();
                AddEventHandlers();
                base.InitializeData();
            }
            finally
            {
                View.EndDataBinding();
            }
        }

        /// <summary>
        /// Sends the whole template in one update. A failed response shows the service message and
        /// returns false.
        /// </summary>
        protected override bool Execute()
        {
            var response = Agent.AccountReceivableService.UpdateQuoteTemplate(new UpdateQuoteTemplateRequest
            {
                QuoteTemplate = QuoteTemplate
            });

            if (!response.Success)
            {
                ApplicationManager.MessageShowWarning(response.Message, "Qualetec workshop");
            }

            return response.Success;
        }

        /// <summary>
        /// Executed is raised only when a handler is attached. The update notice is always sent.
        /// </summary>
        protected override void OnSaved()
        {
            if(Executed != null)
            {
                Executed(QuoteTemplate.Id);
            }
            NotifyChanged(RecordState.Update);
        }

        protected override void SetTitle()
        {
            View.Title = string.Format("Edit Quote Template -- {0} -- {1}",
                                       QuoteTemplate.QuoteNumber,
                                       QuoteTemplate.Description);
        }

        #endregion

        #region "Private Methods"

        private void PopulateLineItems()
        {
            _lineItems.Clear();
            View.TemplateControl.LineItemsControl.BeginDataBinding();
            // GetAllLineItems is lazy, so the service call runs on a pool thread when enumeration
            // starts. A failed response throws there and reaches the error handler. Finally runs
            // after completion or error, so edit and delete are enabled only if at least one item
            // arrived and the form is not in View mode.
            _lineItemObserver = GetAllLineItems().ToObservable(Scheduler.Default)
                                        .ObserveOn(Scheduler.Default)
                                        .Finally(new Action(() =>
                                                            {
                                                                View.TemplateControl.LineItemsControl.AllowEdit = _lineItems.Any()
                                                                    && View.FormMode != FormMode.View;

                                                                View.TemplateControl.LineItemsControl.AllowDelete = _lineItems.Any()
                                                                    && View.FormMode != FormMode.View;
                                                            })
                                           )
                                        .Subscribe(item => _lineItems.Add(item),
                                                    ex =>
                                                    {
                                                        View.TemplateControl.LineItemsControl.EndDataBinding();
                                                        ApplicationManager.MessageShowWarning(ex.Message,"Unable to load line items");
                                                    },
                                                    OnLoaded);
        }

        private void OnLoaded()
        {
            View.TemplateControl.LineItemsControl.EndDataBinding();
            // Reselects the remembered row. Otherwise it clears the current row and picks the
            // first one.
            if (_currentSelectedId.HasValue)
                View.TemplateControl.LineItemsControl.CurrentRow = _currentSelectedId.Value;
            else
            {
                View.TemplateControl.LineItemsControl.CurrentRow = Guid.Empty;
                View.TemplateControl.LineItemsControl.SelectFirstRow();
            }
        }

        /// <summary>
        /// This iterator does nothing until it is enumerated, so its exception is raised inside the
        /// observable rather than to the caller.
        /// </summary>
        private IEnumerable<LineItem> GetAllLineItems()
        {
            var response = Agent.LineItemService.FindLineItem(new FindLineItemRequest
            {
                ActionId = QuoteTemplate.Id
            });

            if (!response.Success)
                throw new Exception(response.Message);

            foreach (var item in response.LineItems)
                yield return item;
        }
        private void AddEventHandlers()
        {
            // Delivery on the UI thread lets the handler change the bound list and the grid
            // directly.
            _lineItemToken = ObserverHelper.GetEvent<RecordChangedEvent<LineItem>>().Subscribe(OnLineItemChanged, ThreadOption.UIThread);

        }

        private void RemoveEventHandlers()
        {
            ObserverHelper.GetEvent<RecordChangedEvent<LineItem>>().Unsubscribe(_lineItemToken);
        }

        private void OnLineItemChanged(Observer.EventArgs.RecordChangedEventArgs<LineItem> args)
        {
            // A batch is acted on only when at least one of its records belongs to this template.
            if (args.Records.Any(li => li.ActionId == QuoteTemplate.Id))
            {
                if (args.RecordState == RecordState.Insert)
                {
                    // For inserts, the row to select comes from the first record and the grid's
                    // current items. If that yields null, the previous selection is kept. Deletes
                    // select a remaining neighbour; other states select the first record's id.
                    var itemToSelect = Utilities.GetItemToSelect(args.Records.FirstOrDefault(),
                        View.TemplateControl.LineItemsControl.LineItems);
                    if (itemToSelect != null)
                        _currentSelectedId = itemToSelect.Id;
                }
                else if (args.RecordState == RecordState.Delete)
                {
                    var neighbour = Utilities.GetItemToSelect(args.Records.FirstOrDefault(), _lineItems);
                    _currentSelectedId = neighbour != null ? neighbour.Id : (Guid?)null;
                }
                else
                    _currentSelectedId = args.Records.FirstOrDefault().Id;

                View.TemplateControl.LineItemsControl.BeginDataBinding();
                Utilities.SyncrhonizeList(_lineItems, args.Records, args.RecordState, Utilities.UpdateExistingRecord<LineItem>);
                View.TemplateControl.LineItemsControl.EndDataBinding();
                // When no id has ever been set, GetValueOrDefault gives Guid.Empty.
                View.TemplateControl.LineItemsControl.CurrentRow = _currentSelectedId.GetValueOrDefault();
                // Here edit and delete follow only whether the list is non-empty.
                View.TemplateControl.LineItemsControl.AllowEdit = _lineItems.Any();
                View.TemplateControl.LineItemsControl.AllowDelete = _lineItems.Any();
                UpdateTemplate();

            }
        }

        /// <summary>
        /// Reloads the template so its totals reflect the changed items, then tells other listeners
        /// that it was updated.
        /// </summary>
        private void UpdateTemplate()
        {
            QuoteTemplate = GetQuote();
            InitializeQuoteTotal();
            NotifyChanged(RecordState.Update);
        }


        #endregion

        #region "Protected Methods"
        /// <summary>
        /// Unsubscribes from change events and disposes the load subscription, which stops an
        /// unfinished background load before the fields are cleared.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                RemoveEventHandlers();

                if (_lineItemObserver != null)
                {
                    _lineItemObserver.Dispose();
                }

                _lineItemObserver = null;
                _lineItems = null;
                _lineItemToken = null;
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
