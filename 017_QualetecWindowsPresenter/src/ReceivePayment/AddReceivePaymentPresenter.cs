/*
 * Records a new customer payment and ties it to that customer's unpaid invoices in the grid.
 * Choosing a customer loads that customer's due invoices in the background into the grid's list.
 * Ticking invoices, editing applied amounts or entering a payment amount all end in
 * CalculatePayment, which writes the totals back to the view. Values from the command info preset
 * the customer, the amount and one invoice to tick once loading ends. When saving, validation
 * refuses an amount above what the ticked invoices still owe, and the service receives the payment
 * together with the ticked invoices.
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
using Qualetec.DorlaBex.Service.Contracts;
using Qualetec.Observer;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Controls;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Presentation;
using Qualetec.Windows.View;
using Qualetec.Windows.View.ReceivePayment;
using DTO = Qualetec.DorlaBex.Service.Common.DTO;

namespace Qualetec.Windows.Presenter.ReceivePayment
{
    public class AddReceivePaymentPresenter : ReceivePaymentPresenter
    {
        /// <summary>
        /// The grid's own source list, created in PreparePresenter. Each load clears and refills
        /// it, and the outstanding total sums over all of it.
        /// </summary>
        private AsyncBindingList<InvoiceDueSummary> _invoices;
        /// <summary>
        /// Taken from the command info's TransactionId. After a load, the invoice with this id is
        /// ticked.
        /// </summary>
        private Guid                                        currentInvoiceId;
        /// <summary>
        /// Subscription of the running invoice load. It is disposed before a new load starts and on
        /// Dispose, so an earlier customer's load stops adding rows.
        /// </summary>
        private IDisposable _siObserver;
        public override event ExecuteItemHandler Executed;

        public AddReceivePaymentPresenter(IReceivePaymentView view, PaymentCommandInfo commandInfo)
            : base(view, commandInfo)
        {
        }

        public override void PreparePresenter()
        {
            _invoices               = View.PaymentControl.InvoiceDueGrid.CreateSource();
            View.AllowCommit        = true;
            base.PreparePresenter();
        }

        protected override void InitializeData()
        {
            // A fresh payment must exist first, because PrepareDefaultCommandInfo writes the
            // customer and amount onto it.
            Payment = DTO.Payment.CreateNew();
            PrepareDefaultCommandInfo();
            InitializePaymentHeader();
            AddEventHandlers();
            // The preset customer's invoices load now; its selection came before the handlers.
            PopulateInvoiceDue();
            base.InitializeData();
            View.PaymentControl.InitialFocus();
            SetTitle();
        }

        protected override bool Execute()
        {
            // The ticked invoices go with the payment, carrying the AmountApplied values that
            // CalculatePayment summed.
            ReceivePaymentResponse _response = Agent.AccountReceivableService.ReceivePayment(new ReceivePaymentRequest()
            {
                Payment         = Payment,
                Invoices = View.PaymentControl.InvoiceDueGrid.SelectedInvoices
            });
            // On failure the service message is shown and false is returned.
            if (!_response.Success)
            {
                ApplicationManager.MessageShowWarning(_response.Message, "Unable to receive payment");
            }
            return _response.Success;
        }

        protected override void ProcessDataTobeSaved()
        {
            Payment.Amount          = View.PaymentControl.Amount;
            Payment.EntityId        = View.PaymentControl.CustomerId;
            Payment.Memo            = View.PaymentControl.Memo;
            Payment.PaymentDate     = View.PaymentControl.PaymentDate;
            Payment.PaymentMethodId = View.PaymentControl.PaymentMethodId;
            // The number is a fixed literal, and status and type are always Applied and
            // Received.
            Payment.PaymentNumber   = "<<Generated>>";
            Payment.PaymentStatus   = (int)TordeMex.PaymentStatus.Applied;
            Payment.PaymentType     = (int)TordeMex.PaymentType.Received;
            Payment.Reference       = View.PaymentControl.Reference;
        }

        protected override void SetTitle()
        {
            View.Title = "Receive Payment";
        }

        protected override void OnSaved()
        {
            NotifyChanged(RecordState.New);
            // Executed carries the saved payment's Id and is raised only when something has
            // subscribed.
            if (Executed != null)
            {
                Executed(Payment.Id);
            }
        }
        protected override void OnDisplayInvoice()
        {
        }

        /// <summary>
        /// The amount check runs, and may warn, only when base validation passes.
        /// </summary>
        protected override bool IsDataValid(NotifyType notifyType)
        {
            var _isValid = base.IsDataValid(notifyType);
            if (_isValid)
            {
                _isValid = IsPaymentAmountValid();
            }
            return _isValid;
        }

        private void AddEventHandlers()
        {
            View.PaymentControl.InvoiceDueGrid.ValueChanged          += InvoiceDueGrid_ValueChanged;
            View.PaymentControl.InvoiceDueGrid.AmountAppliedChanged  += InvoiceDueGrid_AmountAppliedChanged;
            View.PaymentControl.CustomerChanged                      += PaymentControl_CustomerChanged;
            View.PaymentControl.ReceiveAmountChanged                 += PaymentControl_ReceiveAmountChanged;
        }

        private void RemoveEventHandlers()
        {
            View.PaymentControl.InvoiceDueGrid.ValueChanged          -= InvoiceDueGrid_ValueChanged;
            View.PaymentControl.InvoiceDueGrid.AmountAppliedChanged -= InvoiceDueGrid_AmountAppliedChanged;
            View.PaymentControl.CustomerChanged                     -= PaymentControl_CustomerChanged;
            View.PaymentControl.ReceiveAmountChanged                -= PaymentControl_ReceiveAmountChanged;
        }

        /// <summary>
        /// Without command info, the customer, amount and invoice to tick keep their defaults.
        /// </summary>
        private void PrepareDefaultCommandInfo()
        {
            if (CommandInfo != null)
            {
                Payment.EntityId = CommandInfo.EntityId;
                Payment.Amount   = CommandInfo.Amount;
                this.currentInvoiceId = CommandInfo.TransactionId;
                View.PaymentControl.IsCashSaleInvoice = CommandInfo.IsCashSalesEntity;
            }
        }
        private void PopulateInvoiceDue()
        {            
            // The list is cleared and any earlier load cancelled even for an empty customer, so
            // clearing the customer empties the grid.
            _invoices.Clear();
            DisposeObserver();
            if (Payment.EntityId == Guid.Empty)
            {
                return;
            }
            // Enumeration, and with it the service call, runs on a pool thread. Rows arrive in
            // chunks of up to 100, so 250 invoices are added as 100, 100 and 50. Finally calls
            // OnInvoicePopulated after completion, after an error, or when the subscription is
            // disposed.
            _siObserver = GetAllDueInvoices()
                   .ToObservable(Scheduler.Default)
                   .Buffer(100)
                   .ObserveOn(Scheduler.Default)
                   .Finally(OnInvoicePopulated)
                   .Subscribe(data => _invoices.AddRange(data),
                              ex => ApplicationManager.MessageShowWarning(ex.Message, "Unable to load invoices"));
        }

        /// <summary>
        /// As an iterator, the service call waits until enumeration. A failed response throws, and
        /// the Rx error handler shows the message.
        /// </summary>
        private IEnumerable<InvoiceDueSummary> GetAllDueInvoices()
        {
            var _response = Agent.AccountReceivableService.FindInvoiceDueSummary(new FindInvoiceDueRequest
            {
                CustomerId = Payment.EntityId
            });
            if (!_response.Success)
            {
                throw new Exception(_response.Message);
            }
            foreach (var item in _response.InvoicesDue)
            {
                yield return item;
            }
        }

        private void OnInvoicePopulated()
        {
            // The preset invoice gets the command amount, not its own remaining balance. It gets 0
            // when there is no command info.
            var _invoice = _invoices.FirstOrDefault(i => i.Id == currentInvoiceId);
            if (_invoice != null)
            {
                _invoice.Ticked         = true;
                _invoice.AmountApplied  = CommandInfo != null ? CommandInfo.Amount : 0.0m;
            }
            CalculatePayment();
        }
        void PaymentControl_CustomerChanged(object sender, EventArgs e)
        {
            // EntityId is set first because both the payment-method lookup and the invoice load
            // read it.
            Payment.EntityId = View.PaymentControl.CustomerId;
            View.PaymentControl.CheckAll = false;
            View.PaymentControl.PaymentMethodId = GetCustomerPaymentMethod(Payment.EntityId);
            InitializeCustomerBalance();
            PopulateInvoiceDue();
        }
        void PaymentControl_ReceiveAmountChanged(object sender, EventArgs e)
        {
            decimal _amount = View.PaymentControl.Amount;
            // Invoices are visited by earliest due date, then by smallest remaining balance. Each
            // visited one is ticked and gets the lesser of its balance and what is left. For
            // example, 150 over balances 100 and 80 applies 100, then 50, and stops.
            if ((MessageBox.Show(View as Form, "Do you want to distribute the payment to the outstanding invoices?", "Qualetec",
                                MessageBoxButtons.YesNo, MessageBoxIcon.Question)) == DialogResult.Yes)
            {
                foreach (var _i in _invoices.OrderBy(x => x.DueDate).ThenBy(i => (i.AmountDue - i.PaidAmount)).ToList())
                {
                    _i.Ticked = true;
                    decimal _due = (_i.AmountDue - _i.PaidAmount);
                    if (_amount > _due)
                    {
                        _i.AmountApplied = _due;
                    }
                    else if (_amount > 0.0m)
                    {
                        _i.AmountApplied = _amount;
                        break;
                    }
                    _amount -= _due;
                       
                }                
            }
            // This runs even after No. It sets Amount to the sum already applied, replacing the
            // typed amount.
            CalculatePayment();
        }

        private int GetCustomerPaymentMethod(Guid customerId)
        {
            // An empty customer gives payment method 0. Otherwise the first customer's method is
            // used, with 0 when it has none.
            if (customerId.Equals(Guid.Empty))
            {
                return 0;
            }
            var _req = new FindCustomerRequest { CustomerId = customerId };
            var _res = Agent.AccountReceivableService.FindCustomer(_req);
            return _res.Customers.FirstOrDefault().PaymentMethodId.GetValueOrDefault();
        }
        void InvoiceDueGrid_ValueChanged(InvoiceDueSummary obj)
        {
            // Ticking applies the whole remaining balance. Unticking clears it.
            if (obj.Ticked)
            {
                obj.AmountApplied = obj.AmountDue - obj.PaidAmount;
            }
            else
            {
                obj.AmountApplied = decimal.Zero;
            }
            CalculatePayment();
        }

        void InvoiceDueGrid_AmountAppliedChanged(decimal newValue, decimal oldValue, InvoiceDueSummary obj)
        {
             // Zero unticks the invoice. A raise is put back to the old value with a warning, so
             // old 80 and new 100 stays 80. Both paths return without recalculating.
             if (newValue == decimal.Zero)
                {
                    obj.AmountApplied = decimal.Zero;
                    obj.Ticked = false;
                    return;
                }
                if (newValue > oldValue)
                {
                    obj.AmountApplied = oldValue;
                    ApplicationManager.MessageShowWarning("An unbalanced transaction may not be recorded.", "Qualetec");                    
                    return;
                }
                CalculatePayment();
        }
        void CalculatePayment()
        {
            // Amount and TotalReceive are the applied sum over ticked invoices only. InvoiceAmount
            // is the remaining balance of every loaded invoice. With balances 100 and 80 and only
            // 60 applied to the first, the view shows 60, 180 and an OutofBalance of 120.
            decimal _sum = View.PaymentControl.InvoiceDueGrid.SelectedInvoices.Sum(i => i.AmountApplied);
            decimal _outStanding = _invoices.Sum(i => (i.AmountDue - i.PaidAmount));
            View.PaymentControl.Amount = _sum;
            View.PaymentControl.InvoiceAmount = _outStanding;
            View.PaymentControl.TotalReceive = _sum;
            View.PaymentControl.OutofBalance = _outStanding - _sum;
        }
        private bool IsPaymentAmountValid()
        {
            var _isValid = true;
            var _paymentAmount = decimal.Round(View.PaymentControl.Amount, 2, MidpointRounding.AwayFromZero);
            // The limit is the full remaining balance of the ticked invoices, not their applied
            // amounts. Both sides are rounded to 2 places away from zero, so 100.005 becomes
            // 100.01.
            var _selectedInvoicePayment = decimal.Round(View.PaymentControl.InvoiceDueGrid.SelectedInvoices.Sum(i => i.AmountDue - i.PaidAmount),2,MidpointRounding.AwayFromZero);
            if (_paymentAmount > _selectedInvoicePayment)
            {
                _isValid = false;
                ApplicationManager.MessageShowWarning("An unbalanced transaction may not be recorded.", "Qualetec");                    
            }
            return _isValid;
        }
        private void DisposeObserver()
        {
            if (_siObserver != null)
            {
                _siObserver.Dispose();
            }
            // Clearing the field makes a second call do nothing.
            _siObserver = null;
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Cancels a running load and unhooks the view events before the base disposes.
                DisposeObserver();
                RemoveEventHandlers();
            }
            base.Dispose(disposing);
        }
    }
}
