/*
 * Runs the screen for an existing quote. PreparePresenter reads the quote first, because its
 * status decides whether the form is editable. InitializeData starts a background load of the line
 * items into a bound list that the view displays. After that, line-item change broadcasts for this
 * quote are merged into the list, and each one re-reads the quote, refreshes its totals and
 * rebroadcasts it. The view pulls the quote with its items, the customer e-mail and the quote id
 * through events. Dispose unsubscribes everything and cancels a load still in progress.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows.Args;
using Qualetec.Windows.Controls;
using Qualetec.Windows.Common;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Presenter.Quote;
using Qualetec.Windows.View;
using Qualetec.Windows.View.Quote;
using Qualetec.Observer;
using Qualetec.Observer.EventArgs;
using Qualetec.Observer.EventNotification;
using System.Threading;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.DorlaBex.Service.Contracts;
using Qualetec.Windows.Interfaces;
using System.Reactive.Linq;
using System.Reactive.Concurrency;

namespace Qualetec.Windows.Presenter.Quote
{
    using LineItem = Qualetec.DorlaBex.Service.Common.DTO.LineItem;
    public class EditQuotePresenter : QuotePresenter
    {
        /// <summary>
        /// This bound list is created from the control in PreparePresenter. It is filled by the
        /// background load, kept current by change broadcasts, and handed to the view on
        /// `DataNeeded`.
        /// </summary>
        private AsyncBindingList<LineItem> _lineItems;
        /// <summary>
        /// This token is kept so RemoveEventHandlers can unsubscribe the exact subscription.
        /// </summary>
        private SubscriptionToken _lineItemToken;
        /// <summary>
        /// This is the background load subscription. Disposing it stops further items from being
        /// delivered.
        /// </summary>
        private IDisposable _lineItemObserver;
        /// <summary>
        /// This holds the row to reselect after a load or sync. Null means the first row is
        /// selected instead.
        /// </summary>
        private Guid? _currentSelectedId;

        public override event ExecuteItemHandler Executed;

        public EditQuotePresenter(IQuoteView view, QuoteCommandInfo commandInfo)
            : base(view, commandInfo)
        {

        }

        public override void PreparePresenter()
        {
            // Status decides editability. For example, status New or Rejected keeps the form
            // editable. Any other status switches it to `FormMode.View`, which turns off adding
            // items and field changes.
            Quote = GetQuote();

            _lineItems = View.QuoteControl.LineItemsControl.CreateSource();

            var itemAddAllowed = Quote.StatusId == (int)TordeMex.QuoteSatus.Open ||
                          Quote.StatusId == (int)TordeMex.QuoteSatus.Rejected;

            if (!itemAddAllowed)
            {
                View.FormMode = FormMode.View;
            }

            // This reads FormMode after the possible switch above. If the view was already in View
            // mode, adding stays off even for a New quote.
            View.QuoteControl.LineItemsControl.AllowAdd = View.FormMode != FormMode.View;
            View.AllowModifyField = itemAddAllowed;

            // Handlers are attached before `base.PreparePresenter()`, so change broadcasts are
            // caught from the start.
            AddEventHandlers();

            base.PreparePresenter();
        }

        protected override void InitializeData()
        {
            try
            {
                View.BeginDataBinding();

                InitializeQuote();

                base.InitializeData();

                // The call returns at once. Items arrive later on the UI thread, while the
                // control's own binding bracket stays open.
                PopulateLineItems();

                SetTitle();
            }
            finally
            {
                View.EndDataBinding();
            }
        }

        protected override bool Execute()
        {
            var agentResponse = Agent.AccountReceivableService.UpdateQuote(new UpdateQuoteRequest { Quote = Quote });
            if (!agentResponse.Success)
            {
                ApplicationManager.MessageShowWarning(agentResponse.Message, "Unable to save quote");
            }

            return agentResponse.Success;
        }

        protected override void OnSaved()
        {
            if (Executed != null)
            {
                Executed(Quote.Id);
            }

            NotifyChanged(RecordState.Updated);
        }

        protected override void SetTitle()
        {
            View.Title = string.Format("Edit Quote -- {0} -- {1}",
                Quote.QuoteNumber,
                ((TordeMex.QuoteSatus) Quote.StatusId));
        }

        private void AddEventHandlers()
        {
            View.QuoteControl.DataNeeded += QuoteControl_DataNeeded;

            View.GetingCustomProperty += View_GetingCustomProperty;

            _lineItemToken = ObserverHelper.GetEvent<RecordChangedEvent<LineItem>>().Subscribe(OnLineItemChanged, ThreadOption.UIThread);
        }

        private void RemoveEventHandlers()
        {
            View.QuoteControl.DataNeeded -= QuoteControl_DataNeeded;
            View.GetingCustomProperty -= View_GetingCustomProperty;
            ObserverHelper.GetEvent<RecordChangedEvent<LineItem>>().Unsubscribe(_lineItemToken);
        }

        private void PopulateLineItems()
        {
            // The list is cleared first so a repeated population does not duplicate rows.
            _lineItems.Clear();

            // This bracket is closed in OnLoaded when the load completes successfully, or in the
            // error handler before the warning is shown.
            View.QuoteControl.LineItemsControl.BeginDataBinding();

            // The service query runs lazily on the default scheduler's thread, and each item is
            // marshalled back to the captured UI context before `Add`. `Finally` runs on
            // completion, on error or on disposal. It enables edit and delete only when at least
            // one item arrived and the form is not in View mode.
            _lineItemObserver = GetAllLineItems()
                .ToObservable(Scheduler.Default)
                .ObserveOn(SynchronizationContext.Current)
                .Finally(() =>
                {
                    View.QuoteControl.LineItemsControl.AllowEdit = _lineItems.Any() && View.FormMode != FormMode.View;
                    View.QuoteControl.LineItemsControl.AllowDelete = _lineItems.Any() && View.FormMode != FormMode.View;
                })
                .Subscribe(item => _lineItems.Add(item),
                    ex =>
                    {
                        View.QuoteControl.LineItemsControl.EndDataBinding();
                        ApplicationManager.MessageShowWarning(ex.Message, "Unable to load line items");
                    },
                    OnLoaded);
        }

        /// <summary>
        /// This closes the binding opened in PopulateLineItems and then restores the selection. If
        /// a change broadcast recorded a row, that row is selected. Otherwise the current row is
        /// cleared and the first row is selected.
        /// </summary>
        private void OnLoaded()
        {
            View.QuoteControl.LineItemsControl.EndDataBinding();

            if (_currentSelectedId != null)
            {
                View.QuoteControl.LineItemsControl.CurrentRow = _currentSelectedId.Value;
            }
            else
            {
                View.QuoteControl.LineItemsControl.CurrentRow = Guid.Empty;
                View.QuoteControl.LineItemsControl.SelectFirstRow();
            }
        }

        private IList<LineItem> GetLineItems(IEnumerable<Guid> lineItemIds)
        {
            var responseAgent = Agent.LineItemService.FindLineItem(new FindLineItemRequest
                {
                    LineItemIds = lineItemIds.ToArray()
                });

            if (!responseAgent.Success)
            {
                ApplicationManager.MessageShowWarning(responseAgent.Message, "Unable to load line items");
            }

            return responseAgent.LineItems;
        }

        /// <summary>
        /// As an iterator, nothing here runs, including the service call, until it is enumerated on
        /// the background scheduler. A failed response is thrown, so it reaches the subscription's
        /// error handler and shows as a warning.
        /// </summary>
        private IEnumerable<LineItem> GetAllLineItems()
        {
            var responseAgent = Agent.LineItemService.FindLineItem(new FindLineItemRequest
                {
                    ActionId = Quote.Id
                });

            if (!responseAgent.Success)
            {
                throw new Exception(responseAgent.Message);
            }

            foreach (var lineItem in responseAgent.LineItems)
            {
                yield return lineItem;
            }
            
        }

        private void _task_TaskCompleted(object sender, AsyncCompletedEventArgs e)
        {
            var count = (int)e.UserState;
            View.QuoteControl.LineItemsControl.AllowEdit = count > 0;
            View.QuoteControl.LineItemsControl.AllowDelete = count > 0;
        }

        private void QuoteControl_DataNeeded(Dictionary<Qualetec.DorlaBex.Service.Common.DTO.Quote, LineItem[]> dataHolder)
        {
            // `ToArray` hands over a snapshot, so later syncs of `_lineItems` do not change what
            // the caller holds.
            dataHolder.Add(Quote, _lineItems.ToArray());
        }

        /// <summary>
        /// Property requests are answered by name. Unknown names leave `args.Value` untouched.
        /// </summary>
        private void View_GetingCustomProperty(CustomPropertyEventArgs args)
        {
            switch (args.PropertyName)
            {
                case "EmailToAddress":
                    args.Value = GetCustomerEmailAddress();
                    break;
                case "ObjectId":
                    args.Value = Quote.Id;
                    break;
            }
        }

        /// <summary>
        /// This fetches the summary for the quote's customer and returns the first e-mail that is
        /// not blank. It returns null when the call fails or no summary has an e-mail.
        /// </summary>
        private string GetCustomerEmailAddress()
        {
            
            var response = Agent.AccountReceivableService.FindCustomerSummary(new FindCustomerSummaryRequest()
                {
                    CustomerIds = new[] {Quote.CustomerId}
                });

            if (response.Success)
            {
                var customerSummary = response.Customers.FirstOrDefault(e => !string.IsNullOrWhiteSpace(e.Email));
                if (customerSummary != null)
                {
                    return customerSummary.Email;
                }
            }

            return null;
        }

        private void OnLineItemChanged(RecordChangedEventArgs<LineItem> args)
        {
            // This runs on the UI thread because of the subscription option. It reacts only when
            // some changed record belongs to this quote.
            if (args.Records.Any(li => li.ActionId == Quote.Id))
            {
                if (args.RecordState == RecordState.Deleted)
                {
                    // For a delete, the row to select comes from `GetItemToSelect`, applied to the
                    // first record against the rows the control currently shows, so it is computed
                    // before the sync removes it. If none is returned, the previous selection is
                    // kept.
                    var lineItem = args.Records.FirstOrDefault()
                        .GetItemToSelect(View.QuoteControl.LineItemsControl.LineItems);

                    if (lineItem != null)
                    {
                        _currentSelectedId = lineItem.Id;
                    }
                }
                else
                {
                    // For an add or an update, the first changed record becomes the selection.
                    _currentSelectedId = args.Records.FirstOrDefault().Id;
                }

                View.QuoteControl.LineItemsControl.BeginDataBinding();

                // The sync runs inside a binding bracket so the control refreshes once after the
                // whole change.
                _lineItems.SyncrhonizeList(args.Records, args.RecordState, Utilities.UpdateExistingRecord);

                View.QuoteControl.LineItemsControl.EndDataBinding();

                // A null selection maps to `Guid.Empty`, which selects no specific row.
                View.QuoteControl.LineItemsControl.CurrentRow = _currentSelectedId ?? Guid.Empty;

                View.QuoteControl.LineItemsControl.AllowEdit = _lineItems.Any() && View.FormMode != FormMode.View;
                View.QuoteControl.LineItemsControl.AllowDelete = _lineItems.Any() && View.FormMode != FormMode.View;
                

                // The quote is re-read after each item change before its totals are refreshed and
                // the update is broadcast.
                UpdateQuote();
            }
        }

        private void UpdateQuote()
        {
            // The quote is fetched again, and its totals are then recomputed from the fresh copy.
            Quote = GetQuote();
            
            InitializeQuoteTotal();

            NotifyChanged(RecordState.Updated);
        }

        /// <summary>
        /// This unsubscribes the handlers and the broadcast, then disposes any running load so no
        /// items arrive after disposal. Setting the field to null ensures a second explicit
        /// disposal does not dispose it again.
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
            }
            
            base.Dispose(disposing);
        }
    }
}
