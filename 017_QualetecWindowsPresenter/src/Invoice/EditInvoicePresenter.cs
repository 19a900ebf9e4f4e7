/*
 * Edits one existing invoice or credit note. PreparePresenter loads it, works out from status,
 * void and export date whether fields stay editable, and subscribes to view events and to
 * observer-bus events. Line items load on a background scheduler into a binding list and are
 * marshalled back to the captured synchronization context. Later line-item, payment and link
 * events are filtered to this invoice's Id, update that list and the selected row, and re-read the
 * invoice. Dispose unsubscribes through the stored tokens and cancels any load still running.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.Observer;
using Qualetec.Observer.EventArgs;
using Qualetec.Observer.EventNotification;
using Qualetec.Windows.Args;
using Qualetec.Windows.Common;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Common.Events;
using Qualetec.Windows.Controls;
using Qualetec.Windows.View;
using Qualetec.Windows.View.Invoice;
using Qualetec.Windows.Interfaces;

namespace Qualetec.Windows.Presenter.Invoice
{
    using ApplicationSession = Qualetec.Windows.Common.ApplicationSession;
    using Invoice = Qualetec.DorlaBex.Service.Common.DTO.Invoice;
    using LineItem = Qualetec.DorlaBex.Service.Common.DTO.LineItem;
    using System.Reactive.Concurrency;
    using System.Reactive.Linq;
    using System.Threading;

    using Qualetec.DorlaBex.Model;
    using Qualetec.DorlaBex.Service.Contracts;

    
    
    /// <summary>
    /// Represents edit invoice presenter
    /// </summary>
    public class EditInvoicePresenter : InvoicePresenter
    {
        /// <summary>
        /// Binding list created by the line items control; PopulateLineItems fills it,
        /// OnLineItemChanged keeps it in sync, and DataNeeded hands out a snapshot of it.
        /// </summary>
        private AsyncBindingList<LineItem> _lineItems;
        /// <summary>
        /// The bus tokens are kept so RemoveEventHandlers can unsubscribe exactly these
        /// subscriptions.
        /// </summary>
        private SubscriptionToken _lineItemToken;
        private SubscriptionToken _linkInvoiceToken;
        /// <summary>
        /// Subscription of the running line item load; Dispose disposes it so items stop arriving
        /// after the presenter is gone.
        /// </summary>
        private IDisposable _lineItemObserver;
        private SubscriptionToken _receivePaymentToken;
        /// <summary>
        /// Row to reselect after a reload or change; OnLineItemChanged sets it and onLoaded reads
        /// it, and null means select the first row.
        /// </summary>
        private Guid? _currentSelectedId;

        /// <summary>
        /// Raised by OnSaved with the saved invoice's Id.
        /// </summary>
        public override event ExecuteItemHandler Executed;

        public EditInvoicePresenter(IInvoiceView view, InvoiceCommandInfo commandInfo)
            : base(view, commandInfo) 
        { 
        }

        /// <summary>
        /// Prepares the presenter
        /// </summary>
        public override void PreparePresenter()
        {
            // Must run first, because every line below reads the loaded Invoice.
            Invoice = this.GetInvoice();

            _lineItems = View.InvoiceControl.LineItemsControl.CreateSource();
          

            // All three must hold: a PartiallyPaid invoice, a void one or an exported one gives
            // false and switches the form to LimitedForm.
            bool allowEditInvoice =Invoice.StatusId == (int)TordeMex.InvoiceStatus.Open && !Invoice.IsVoid && !Invoice.ExportedDate.HasValue ;


            if (!allowEditInvoice)
                View.FormMode = FormMode.LimitedForm;

            

            // Reads View.FormMode rather than allowEditInvoice, so adding stays off if the form
            // was already limited before this method ran.
            View.InvoiceControl.LineItemsControl.AllowAdd = !(View.FormMode == FormMode.LimitedForm);

            View.AllowModifyField = allowEditInvoice;


            // Passing true shows the link button only while the invoice belongs to the cash sales
            // customer.
            View.DisplayLinkToCustomer = this.DisplayLinkToCustomer(true);

            // Handlers are attached before base.PreparePresenter runs.
            AddEventHandlers();

            base.PreparePresenter();
        }

     

        protected override void  InitializeData()
        {
            try
            {
                // The finally pairs EndDataBinding with this call even if a step throws.
                View.BeginDataBinding();

                this.InitializeInvoiceData();

                this.InitializeCashInvoiceData();

                base.InitializeData();

                // Returns before any items arrive; the load continues asynchronously.
                PopulateLineItems();

                SetTitle();

                DisplayVehicle(Invoice.VehicleId);
            }
            finally
            {
                View.EndDataBinding();
            }
        }

        protected override void InitializeInvoiceData()
        {
            base.InitializeInvoiceData();

            // Select defaullt report Template.
            if (Invoice.DefaultReportId.GetValueOrDefault() != Guid.Empty)
                View.ReportTemplateId = Invoice.DefaultReportId;

            // When AllowPartialEdit is true, payments, credit notes and customer edits are all
            // turned off, and false turns them on. When it is null, the view keeps what the base
            // class set.
            if (CommandInfo != null)
            {
                if (CommandInfo.AllowPartialEdit.HasValue)
                {
                    View.AllowReceivePayment = !CommandInfo.AllowPartialEdit.Value;
                    View.AllowCreateCreditNote = !CommandInfo.AllowPartialEdit.Value;
                    View.AllowIssuePayment = !CommandInfo.AllowPartialEdit.Value;

                    View.InvoiceControl.AllowEditCustomer = !CommandInfo.AllowPartialEdit.Value; 
                    View.InvoiceControl.AllowEditInvoiceTo =  !CommandInfo.AllowPartialEdit.Value;
                }
            }
        }

        protected override bool Execute()
        {
            // Sends the whole Invoice; on failure a warning is shown and false is returned.
            var response = Agent.AccountReceivableService.UpdateInvoice(new UpdateInvoiceRequest() { Invoice = Invoice }); 

            if (!response.Success)
                ApplicationManager.MessageShowWarning(response.Message, string.Format("Unable to save {0}", "Invoice")); 

            return response.Success;
        }

        protected override void OnSaved()
        {
            
            // Executed fires before NotifyChanged broadcasts the update.
            if (Executed != null)
                Executed(this.Invoice.Id);

            NotifyChanged( RecordState.Update);
        }


        protected override void SetTitle()
        {
            // Any type other than Invoice is titled as a credit note, e.g. "Edit Customer Credit
            // Note -- 1001 -- Paid".
            if (Invoice.InvoiceType == (int)TordeMex.InvoiceType.Invoice)
            {
                View.Title = string.Format("Edit Invoice -- {0} -- {1}", Invoice.InvoiceNumber, this.GetInvoicetatus());
            }
            else
            {
                View.Title = string.Format("Edit Customer Credit Note -- {0} -- {1}", Invoice.InvoiceNumber, this.GetInvoicetatus());
            }
        }

        /// <summary>
        /// Adds view and model event handlers
        /// </summary>
        private void AddEventHandlers()
        {
            View.LinkToCustomer += View_LinkToCustomer;


            // Line item changes and payments arrive on the UI thread (OnLineItemChanged updates the
            // view); the link event uses the default thread option.
            _lineItemToken = ObserverHelper.GetEvent<RecordChangedEvent<LineItem>>().Subscribe(OnLineItemChanged, ThreadOption.UIThread);

            _linkInvoiceToken = ObserverHelper.GetEvent<InvoiceLinkedToCustomerEvent>().Subscribe(this.OnInvoiceLinkedTocustomer);

            _receivePaymentToken = ObserverHelper.GetEvent<RecordChangedEvent<Payment>>().Subscribe(this.OnReceivedPayment, ThreadOption.UIThread);


            View.InvoiceControl.DataNeeded += this.InvoiceControl_DataNeeded;

            View.GetingCustomProperty += View_GetingCustomProperty;
        }



        /// <summary>
        /// Removes view and model event handlers
        /// </summary>
        private void RemoveEventHandlers()
        {
            View.LinkToCustomer -= View_LinkToCustomer; 


            // Each event is unsubscribed with the token saved when it was subscribed.
            ObserverHelper.GetEvent<RecordChangedEvent<LineItem>>().Unsubscribe( _lineItemToken);

            ObserverHelper.GetEvent<InvoiceLinkedToCustomerEvent>().Unsubscribe(_linkInvoiceToken);

            ObserverHelper.GetEvent<RecordChangedEvent<Payment>>().Unsubscribe(_receivePaymentToken);

            View.InvoiceControl.DataNeeded -= this.InvoiceControl_DataNeeded;

            View.GetingCustomProperty -= View_GetingCustomProperty;
        }

        private void PopulateLineItems()
        {
            // Cleared first so that reloading does not duplicate rows.
            _lineItems.Clear();

            View.InvoiceControl.LineItemsControl.BeginDataBinding();

            // GetAllLineItems is enumerated on Scheduler.Default, so the service call runs off the
            // calling thread. Items are posted back to SynchronizationContext.Current as captured
            // here. Finally runs after completion or error, and onLoaded runs only on completion.
            _lineItemObserver = GetAllLineItems() 
                .ToObservable(Scheduler.Default)
                .ObserveOn(SynchronizationContext.Current)
                .Finally(
                    () => {
                        // Edit and delete need at least one row and a form that is not limited.
                        View.InvoiceControl.LineItemsControl.AllowEdit = _lineItems.Any() && !(View.FormMode == FormMode.LimitedForm);
                        View.InvoiceControl.LineItemsControl.AllowDelete = _lineItems.Any() && !(View.FormMode == FormMode.LimitedForm);
                    }
                )
                .Subscribe(
                    item =>  _lineItems.Add(item),
                    ex =>
                    {
                        View.InvoiceControl.LineItemsControl.EndDataBinding();
                        ApplicationManager.MessageShowWarning(ex.Message, "Unable to load line items");
                    },
                    onLoaded);
        }

        private void onLoaded()
        {
            View.InvoiceControl.LineItemsControl.EndDataBinding();

            // Restores the remembered row; otherwise the row is reset to Guid.Empty before
            // selecting the first one.
            if (_currentSelectedId.HasValue)
                View.InvoiceControl.LineItemsControl.CurrentRow = _currentSelectedId.Value;
            else
            {
                View.InvoiceControl.LineItemsControl.CurrentRow = Guid.Empty;
                View.InvoiceControl.LineItemsControl.SelectFirstRow();
            }
        }

        /// <summary>
        /// The iterator is lazy: the service call happens on first enumeration, on the scheduler
        /// thread, and a failure thrown here reaches the subscriber's error handler.
        /// </summary>
        private IEnumerable<LineItem> GetAllLineItems()
        {
            var response = Agent.LineItemService.FindLineItem(new FindLineItemRequest() { ActionId = Invoice.Id });

            if (!response.Success)
                throw new Exception(response.Message);

            foreach (var item in  response.LineItems)
            {
                yield return item;
            }
        }

        /// <summary>
        /// Update invoice linet item if the event is for the current working invoice
        /// </summary>
        /// <param name="args">Event arguments</param>
        private void OnLineItemChanged(RecordChangedEventArgs<LineItem> args)
        {

            // Events for other invoices are ignored; a line item belongs to this invoice when its
            // ActionId equals the invoice Id.
            if (args.Records.Any(li => li.ActionId == Invoice.Id))
            {

                // After a delete, Utilities.GetItemToSelect picks another row to select; if it
                // returns null the previous selection is kept. New or updated records select the
                // first changed record.
                if (args.RecordState == RecordState.Delete)
                {
                    var itemToSelect = Utilities.GetItemToSelect(args.Records.FirstOrDefault(), View.InvoiceControl.LineItemsControl.LineItems);

                    if (itemToSelect != null)
                        _currentSelectedId = itemToSelect.Id;
                }
                else
                    _currentSelectedId = args.Records.FirstOrDefault().Id;


                View.InvoiceControl.LineItemsControl.BeginDataBinding();
                // Applies the changed records to the list according to RecordState, using
                // Utilities.UpdateExistingRecord for existing rows.
                Utilities.SyncrhonizeList(_lineItems, args.Records, args.RecordState, Utilities.UpdateExistingRecord);


                View.InvoiceControl.LineItemsControl.EndDataBinding();

                // Guid.Empty when nothing was ever selected.
                View.InvoiceControl.LineItemsControl.CurrentRow = _currentSelectedId.GetValueOrDefault();

                View.InvoiceControl.LineItemsControl.AllowEdit = _lineItems.Any() && !(View.FormMode == FormMode.LimitedForm);
                View.InvoiceControl.LineItemsControl.AllowDelete = _lineItems.Any() && !(View.FormMode == FormMode.LimitedForm);

                // Update Invoice
                this.UpdateInvoice();
            }
        }

        private void InvoiceControl_DataNeeded(Dictionary<Invoice, LineItem[]> dataHolder)
        {
            // Dictionary.Add throws if the caller's holder already contains this Invoice as a key.
            dataHolder.Add(this.Invoice, _lineItems.ToArray());
        }

        private void View_GetingCustomProperty(CustomPropertyEventArgs args)
        {
            // Other property names leave args.Value untouched.
            switch (args.PropertyName)
            {
                case "EmailToAddress": args.Value = this.GetCustomerEmailAddress(); break;
                case "ObjectId": args.Value = this.Invoice.Id; break;
            }
        }

        private string GetCustomerEmailAddress()
        {
            // For cash sales the address comes from the cash sales control; the as cast yields
            // null if the control does not implement that interface.
            if (Invoice.CustomerId == ApplicationSession.CashSalesCustomerId)
            {
                return (View.InvoiceControl as ICashSalesInvoiceControl).Email;
            }

            var response = Agent.AccountReceivableService.FindCustomerSummary(new FindCustomerSummaryRequest() { CustomerIds = new Guid[] { this.Invoice.CustomerId } });

            if (response.Success)
            {
                // The first customer with a non-blank e-mail wins; a failed call or no address
                // returns null.
                var customer = response.Customers.FirstOrDefault(e => !string.IsNullOrWhiteSpace(e.Email));

                if (customer != null)
                    return customer.Email;
            }

            return null;
        }

        private void UpdateInvoice()
        {
            Invoice = this.GetInvoice();


            this.InitializeInvoiceTotal();

            this.NotifyChanged(RecordState.Update);
        }

        private string GetInvoicetatus()
        {
            // An unlisted status stays empty, so a void invoice then reads " -- VOID"; PartiallyPaid
            // and void gives "Partially Paid -- VOID".
            var status = "";

            switch ((TordeMex.InvoiceStatus)Invoice.StatusId)
            {    
                case TordeMex.InvoiceStatus.Open: status = "Not Paid"; break;
                case TordeMex.InvoiceStatus.Paid: status = "Paid"; break;
                case TordeMex.InvoiceStatus.PartiallyPaid: status = "Partially Paid"; break;
            }

            if (Invoice.IsVoid)
            {
                status = string.Format("{0} -- VOID", status);
            }

            return status;

        }

        private void View_LinkToCustomer(object sender, EventArgs e)
        {
           this.OnInvoiceLinkToCustomer();
        }

        private void OnInvoiceLinkToCustomer()
        {
            // The presenter refreshes later, when InvoiceLinkedToCustomerEvent for this invoice
            // arrives.
            CommonActionHelper.LinkInvoiceToCustomer(this.Invoice.Id);
        }

        private void OnInvoiceLinkedTocustomer(InvoiceLinkedToCustomerEventArgs args)
        {
            if (this.Invoice != null)
            {
                if (this.Invoice.Id.Equals(args.Invoice.Id))
                {
                    try
                    {
                        View.BeginDataBinding(); 

                        // Reloaded so the link button is hidden once the invoice no longer belongs
                        // to the cash sales customer.
                        this.Invoice = this.GetInvoice();

                        this.InitializeInvoiceData(); base.View.DisplayLinkToCustomer = this.DisplayLinkToCustomer(true);
                    }
                    finally
                    {
                        View.EndDataBinding();
                    }
                }
            }
        }

        private void OnReceivedPayment(RecordChangedEventArgs<Payment> args)
        {
            // Only newly created payments matter, and only if the service links them to this
            // invoice.
            if (args.RecordState == RecordState.New)
            {
                if (this.IsRelatedInvoice(args.Records.FirstOrDefault()))
                {
                    try
                    {
                        View.BeginDataBinding();

                        this.Invoice = this.GetInvoice();

                        // Payments stay allowed while Open or PartiallyPaid and are turned off
                        // once the invoice is fully paid.
                        View.AllowReceivePayment = this.Invoice.StatusId == (int)TordeMex.InvoiceStatus.Open
                            || this.Invoice.StatusId == (int)TordeMex.InvoiceStatus.PartiallyPaid;

                        this.PrepareDefaultValues();

                        // Once a payment exists, fields are locked regardless of the earlier
                        // status check.
                        View.AllowModifyField = false;
                    }
                    finally
                    {
                        // Inside the finally, the title still shows the status even if reloading
                        // throws.
                        this.SetTitle();
                        View.EndDataBinding();
                    }
                }
            }
        }

        protected bool DisplayLinkToCustomer(bool editMode)
        {
            // Passing false always hides the link.
            return editMode && Invoice.CustomerId == ApplicationSession.CashSalesCustomerId;
        }

        private bool IsRelatedInvoice(Payment payment)
        {
            if (payment == null)
                return false;

            // Asks which invoices the payment was applied to; a failed call counts as unrelated.
            var response = Agent.AccountReceivableService.FindInvoicePayment(new FindInvoicePaymentRequest() { PaymentId = payment.Id });

            if (!response.Success)
                return false;

            return response.Invoices.Any(i => i.Id.Equals(Invoice.Id));
        }

        protected override void Dispose(bool disposing)
        {
            // Handlers are removed only when disposing, while the load subscription is disposed on
            // both paths.
            if (disposing)
            {
                RemoveEventHandlers();
                _linkInvoiceToken = null;
            }

            if (_lineItemObserver != null)
                _lineItemObserver.Dispose();

            _lineItemObserver = null;

            base.Dispose(disposing);
        }
    }
}
