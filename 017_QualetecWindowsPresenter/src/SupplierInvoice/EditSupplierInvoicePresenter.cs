/*
 * Drives the edit form for one existing supplier invoice or credit note: it reloads the record,
 * sets read-only rules from its status, and streams its line items into the grid in pages.
 * Line-item change events from elsewhere are filtered to this invoice, merged into the grid and
 * followed by a reload of the invoice totals. The view's void, credit, pay and receive-payment
 * actions each call a service or open another manager, and most first require an automatic save.
 * Handlers and the line-item subscription are attached in PreparePresenter and detached in
 * Dispose, so both must run as a pair.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Windows.Forms;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.Observer;
using Qualetec.Observer.EventArgs;
using Qualetec.Windows.Args;
using Qualetec.Windows.Commands;
using Qualetec.Windows.Common;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Common.Commands;
using Qualetec.Windows.Controls;
using Qualetec.Windows.View;
using Qualetec.Windows.View.SupplierInvoice;
using Qualetec.Windows.Manager.Contracts;
using Qualetec.Observer.EventNotification;

namespace Qualetec.Windows.Presenter.SupplierInvoice
{
    using LineItem = Qualetec.DorlaBex.Service.Common.DTO.LineItem;
    /// <summary>
    /// Edit-mode presenter; editing is allowed only while the invoice is Open and not void,
    /// otherwise the form switches to view mode.
    /// </summary>
    public class EditSupplierInvoicePresenter : SupplierInvoicePresenter
    {
        /// <summary>
        /// Grid source created in PreparePresenter; filled in batches by the background load and
        /// updated in place by line-item change events.
        /// </summary>
        private AsyncBindingList<LineItem> _lineItems;
        /// <summary>
        /// Subscription of the running line load, kept so a reload or Dispose can cancel it.
        /// </summary>
        private IDisposable _obserser;
        /// <summary>
        /// Token from the line-item change subscription, needed to unsubscribe in
        /// RemoveEventHandlers.
        /// </summary>
        private SubscriptionToken _lineItemToken;
        /// <summary>
        /// Row to reselect after a reload or change; null means select the first row.
        /// </summary>
        private Guid? _currentSelectedId;

        public EditSupplierInvoicePresenter(ISupplierInvoiceView view, SupplierInvoiceCommandInfo commandInfo)
            : base(view, commandInfo)
        {

        }

        public override event ExecuteItemHandler Executed;
        public override event ExecuteItemHandler<ItemExecuteEventArgs> ItemExecuted;

        public override void PreparePresenter()
        {
            SupplierInvoice = GetSupplierInvoice();
            _lineItems = View.SupplierInvoice.LineItemsControl.CreateSource();

            // Both conditions must hold; for example a Paid invoice, or an Open one with IsVoid
            // set, opens read-only.
            bool canEdit = SupplierInvoice.StatusId == (int)TordeMex.SupplierInvoiceStatus.Open && SupplierInvoice.IsVoid == false;
            if (!canEdit) View.FormMode = FormMode.View;
            // FormMode must be settled first because AllowAdd reads it.
            View.SupplierInvoice.LineItemsControl.AllowAdd = View.FormMode != FormMode.View;

            View.AllowModifyField = canEdit;

            AddEventHandlers();
            base.PreparePresenter();
        }

        protected override void InitializeData()
        {
            try
            {
                // The line load below is asynchronous, so this binding bracket covers only the
                // header data; the grid has its own bracket that is closed in OnLoaded.
                View.BeginDataBinding();
                InitializeSupplierInvoiceData();
                base.InitializeData();
                PopulateSupplierInvoiceLines();
                SetTitle();
            }
            finally
            {
                // In finally so binding ends even if loading the header or starting the line load
                // throws.
                View.EndDataBinding();
            }
        }

        protected override bool Execute()
        {
            UpdateSupplierInvoiceResponse response = Agent.AccountPayableService.UpdateSupplierInvoice(
               new UpdateSupplierInvoiceRequest { SupplierInvoice = SupplierInvoice });

            // On failure the user is warned and false is returned, which the caller treats as an
            // unsaved record.
            if (!response.Success) ApplicationManager.MessageShowWarning(response.Message, "Unable to save Supplier Invoice");
            return response.Success;
        }

        protected override void OnSaved()
        {
            if (Executed != null) Executed(SupplierInvoice.Id);
            NotifyChanged(RecordState.Modified);
        }

        /// <summary>
        /// Invoices show only the status, while credit notes also show the supplier invoice number.
        /// </summary>
        protected override void SetTitle()
        {
            if (SupplierInvoice.InvoiceType == (int)TordeMex.SupplierInvoiceType.Invoice)
                View.Title = string.Format("Edit Supplier Invoice -- {0}", GetStatus());
            else
                View.Title = string.Format("Edit Supplier Credit Note -- {0} -- {1}",
                    SupplierInvoice.SupplierInvoiceNumber, GetStatus());
        }

        private void AddEventHandlers()
        {
            View.Void += View_Void;
            View.CreateCredit += View_CreateCredit;
            View.ReceivePayment += View_ReceivePayment;
            View.Pay += View_Pay;

            // Callbacks are marshalled to the UI thread because OnLineItemChanged touches grid
            // controls.
            _lineItemToken = ObserverHelper.GetEvent<RecordChangedEvent<LineItem>>()
                .Subscribe(OnLineItemChanged, ThreadOption.UIThread);
        }

        private void RemoveEventHandlers()
        {
            View.Void -= View_Void;
            View.CreateCredit -= View_CreateCredit;
            View.ReceivePayment -= View_ReceivePayment;
            View.Pay -= View_Pay;

            ObserverHelper.GetEvent<RecordChangedEvent<LineItem>>()
                .Unsubscribe(_lineItemToken);
        }

        /// <summary>
        /// Runs on each population; cancels any earlier load first so its batches cannot be added
        /// after the Clear.
        /// </summary>
        private void PopulateSupplierInvoiceLines()
        {
            DisposeObservers();

            _lineItems.Clear();
            View.SupplierInvoice.LineItemsControl.BeginDataBinding();

            // The iterator runs lazily on a background scheduler, so service calls happen off the
            // UI thread; Buffer(100) turns items into batches of up to 100 for AddRange. An
            // exception from the iterator reaches the error callback, and Finally runs
            // OnLineItemsPopulated after completion, error or disposal.
            _obserser = GetSupplierInvoiceLines().ToObservable(Scheduler.Default)
                .Buffer(100)
                .ObserveOn(Scheduler.Default)
                .Finally(OnLineItemsPopulated)
                .Subscribe(data => { _lineItems.AddRange(data); },
                    ex => ApplicationManager.MessageShowWarning(ex.Message, "Unable to load purchase order lines"), OnLoaded);
        }

        /// <summary>
        /// Completion callback: closes the grid's binding bracket and restores the selection.
        /// </summary>
        private void OnLoaded()
        {
            View.SupplierInvoice.LineItemsControl.EndDataBinding();

            if (_currentSelectedId.HasValue)
                View.SupplierInvoice.LineItemsControl.CurrentRow = _currentSelectedId.Value;
            else
            {
                View.SupplierInvoice.LineItemsControl.CurrentRow = Guid.Empty;
                View.SupplierInvoice.LineItemsControl.SelectFirstRow();
            }
        }

        /// <summary>
        /// Grid permissions from the loaded lines and status. For example a Paid invoice with lines
        /// in an editable form may delete but not edit or add, and an empty unpaid one may only
        /// add.
        /// </summary>
        private void OnLineItemsPopulated()
        {
            bool hasData = _lineItems.Any();
            var status = (TordeMex.SupplierInvoiceStatus)SupplierInvoice.StatusId;

            View.SupplierInvoice.LineItemsControl.AllowDelete = hasData && View.FormMode != FormMode.View;
            View.SupplierInvoice.LineItemsControl.AllowEdit = hasData && status != TordeMex.SupplierInvoiceStatus.Paid && View.FormMode != FormMode.View;
            View.SupplierInvoice.LineItemsControl.AllowAdd = status != TordeMex.SupplierInvoiceStatus.Paid && View.FormMode != FormMode.View;
        }

        private void OnLineItemChanged(RecordChangedEventArgs<LineItem> args)
        {
            // Ignores changes to lines whose ActionId belongs to another invoice.
            if (args.Records.Any(li => li.ActionId == SupplierInvoice.Id))
            {
                // For a deletion the neighbour to select is found before synchronizing, while the
                // deleted record can still be located in the grid.
                if (args.RecordState == RecordState.Deleted)
                {
                    var selected = args.Records.FirstOrDefault().GetItemToSelect(View.SupplierInvoice.LineItemsControl.LineItems);
                    if (selected != null) _currentSelectedId = selected.Id;
                }
                else _currentSelectedId = args.Records.FirstOrDefault().Id;

                View.SupplierInvoice.LineItemsControl.BeginDataBinding();
                // Merges added, modified or deleted records into the list inside a binding
                // bracket, so the grid refreshes once.
                _lineItems.SyncrhonizeList(args.Records, args.RecordState, Utilities.UpdateExistingRecord);
                View.SupplierInvoice.LineItemsControl.EndDataBinding();

                // With no remembered id this passes Guid.Empty.
                View.SupplierInvoice.LineItemsControl.CurrentRow = _currentSelectedId.GetValueOrDefault();
                View.SupplierInvoice.LineItemsControl.AllowEdit = _lineItems.Any();
                View.SupplierInvoice.LineItemsControl.AllowDelete = _lineItems.Any();
                UpdateInvoice();
            }
        }

        /// <summary>
        /// Reloads the invoice so totals reflect the changed lines, then announces it as modified.
        /// </summary>
        private void UpdateInvoice()
        {
            SupplierInvoice = GetSupplierInvoice();
            InitializeSupplierInvoiceTotal();
            NotifyChanged(RecordState.Modified);
        }

        private IEnumerable<LineItem> GetSupplierInvoiceLines()
        {
            var request = new FindLineItemRequest { Paging = new System.Linq.Dynamic.Paging { Take = 100 }, ActionId = SupplierInvoice.Id };
            while (true)
            {
                var response = Agent.LineItemService.FindLineItem(request);
                if (!response.Success) throw new Exception(response.Message);
                request.Paging.Skip += request.Paging.Take;
                foreach (var line in response.LineItems)
                    yield return line;

                if (response == null || !response.LineItems.Any()) yield break;
            }
        }

        private string GetStatus()
        {
            string status = "";
            // A status not listed leaves the title without a status
            // text.
            switch ((TordeMex.SupplierInvoiceStatus)SupplierInvoice.StatusId)
            {
                case TordeMex.SupplierInvoiceStatus.Open:
                    status = "Un-Paid";
                    break;
                case TordeMex.SupplierInvoiceStatus.Paid:
                    status = "Paid";
                    break;
                case TordeMex.SupplierInvoiceStatus.PartiallyPaid:
                    status = "Partially Paid";
                    break;
                case TordeMex.SupplierInvoiceStatus.Voided:
                    status = "Void";
                    break;
            }

            return status;
        }

        private void View_ReceivePayment(object sender, EventArgs e)
        {
            // Nothing happens unless the pending edits could be saved first.
            if (!AutoSaved()) return;

            // Raised before the modal payment dialog opens, with RestoreChanges as the saving
            // type.
            if (ItemExecuted != null) ItemExecuted(new ItemExecuteEventArgs(SupplierInvoice.Id, SavingType.RestoreChanges));
            ApplicationManager.Manager<IIssuePaymentManager>().Execute(new AddCommand(SavingType.RestoreChanges
                , FormModal.Modal, new PaymentCommandInfo
                {
                    EntityId = SupplierInvoice.SupplierId,
                    Amount = Math.Abs(SupplierInvoice.Subtotal + SupplierInvoice.TaxTotal),
                    Memo = string.Format("Credit from {0}", SupplierInvoice.SupplierInvoiceNumber), 
                    TransactionId = SupplierInvoice.Id,
                    TransactionType = TransactionType.SupplierInvoice
                }));
        }

        private void View_Pay(object sender, EventArgs e)
        {
            if (!AutoSaved()) return;

            if (ItemExecuted != null) ItemExecuted(new ItemExecuteEventArgs(SupplierInvoice.Id, SavingType.RestoreChanges));
            ApplicationManager.Manager<IPaySupplierInvoiceManager>().Execute(new AddCommand(SavingType.RestoreChanges
                , FormModal.Modal, new PaymentCommandInfo
                {
                    EntityId = SupplierInvoice.SupplierId,
                    Amount = SupplierInvoice.Subtotal + SupplierInvoice.TaxTotal - SupplierInvoice.PaidAmount,
                    TransactionId = SupplierInvoice.Id
                }));
        }

        private void View_CreateCredit(object sender, EventArgs e)
        {
            if (!AutoSaved()) return;

            try
            {
                // The busy flag is cleared in finally, so it resets even if the service call
                // throws.
                ApplicationManager.ApplicationBusy(true);

                var response = Agent.AccountPayableService.CreateCreditNote(new CreateCreditNoteRequest 
                { InvoiceId = SupplierInvoice.Id});

                if (response.Success)
                {
                    if (ItemExecuted != null) ItemExecuted(new ItemExecuteEventArgs(SupplierInvoice.Id, SavingType.RestoreChanges));
                    // On success the new credit note opens in its own edit form, using the id
                    // returned by the service.
                    ApplicationManager.Manager<ISupplierInvoiceManager>().Execute(new EditCommand(new SupplierInvoiceCommandInfo { UniqueId = response.CreditNoteId}));
                }
                else
                    ApplicationManager.MessageShowWarning(response.Message, "Qualetec workshop");
            }
            finally
            {
                ApplicationManager.ApplicationBusy(false);
            }
        }

        private void View_Void(object sender, EventArgs e)
        {
            // Answering No leaves the invoice untouched.
            if (ApplicationManager.MessageShowYesNo("Are you sure you want to delete this record?", "Void Supplier Invoice") == DialogResult.No)
                return;

            VoidSupplierInvoiceResponse response = null;
            try
            {
                ApplicationManager.ApplicationBusy(true);
                response = Agent.AccountPayableService.VoidSupplierInvoice(new VoidSupplierInvoiceRequest
                {
                    SupplierInvoiceId = SupplierInvoice.Id
                });

                if (!response.Success)
                {
                    ApplicationManager.MessageShowWarning(response.Message, "Unable to void Supplier Invoice");
                    return;
                }

                // Published as Deleted so other listeners drop the voided invoice.
                ObserverHelper.GetEvent<RecordChangedEvent<Qualetec.DorlaBex.Service.Common.DTO.SupplierInvoice>>()
                    .Publish(new RecordChangedEventArgs<Qualetec.DorlaBex.Service.Common.DTO.SupplierInvoice>(new Qualetec.DorlaBex.Service.Common.DTO.SupplierInvoice[] { SupplierInvoice }, RecordState.Deleted));
            }
            finally
            {
                ApplicationManager.ApplicationBusy(false);
                // Runs after the busy flag is cleared; a failed void returns early through here
                // but has a non-success response, so ItemExecuted fires only for a successful
                // void.
                if (response != null && response.Success && ItemExecuted != null)
                    ItemExecuted(new ItemExecuteEventArgs(SupplierInvoice.Id, SavingType.RestoreChanges));
            }
        }

        /// <summary>
        /// Can be called repeatedly, because the field is nulled after disposal.
        /// </summary>
        private void DisposeObservers()
        {
            if (_obserser != null) _obserser.Dispose();
            _obserser = null;
        }

        /// <summary>
        /// Only for an explicit dispose: the line load stops and the view and event subscriptions
        /// are detached before base cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                DisposeObservers();
                RemoveEventHandlers();
                _lineItems = null;
                _lineItemToken = null;
            }

            base.Dispose(disposing);
        }
    }
}
