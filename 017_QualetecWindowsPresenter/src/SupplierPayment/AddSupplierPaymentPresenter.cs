/*
 * Records a new supplier payment and ties it to that supplier's unpaid invoices in the grid.
 * Choosing a supplier loads that supplier's due invoices in the background into the grid's list.
 * Ticking invoices, editing applied amounts or entering a payment amount all end in
 * CalculatePayment, which writes the totals back to the view. Values from the command info preset
 * the supplier, the amount and one invoice to tick once loading ends. When saving, validation
 * refuses an amount above what the ticked invoices still owe, and the service receives the payment
 * together with the ticked invoices.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Threading;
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
using Qualetec.Windows.View.SupplierPayment;
using DTO = Qualetec.DorlaBex.Service.Common.DTO;

namespace Qualetec.Windows.Presenter.SupplierPayment
{
    public class AddSupplierPaymentPresenter : SupplierPaymentPresenter
    {
        /// <summary>
        /// The grid's own source list, created in PreparePresenter. Each load clears and refills
        /// it, and the outstanding total sums over all of it.
        /// </summary>
        private AsyncBindingList<SupplierInvoiceDueSummary> _invoices;
        /// <summary>
        /// Taken from the command info's TransactionId. After a load, the invoice with this id is
        /// ticked.
        /// </summary>
        private Guid                                        currentInvoiceId;
        /// <summary>
        /// Subscription of the running invoice load. It is disposed before a new load starts and on
        /// Dispose, so an earlier supplier's load stops adding rows.
        /// </summary>
        private IDisposable _siObserver;
        public override event ExecuteItemHandler Executed;

        public AddSupplierPaymentPresenter(ISupplierPaymentView view, PaymentCommandInfo commandInfo)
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
            // supplier and amount onto it.
            Payment = DTO.Payment.CreateNew();
            PrepareDefaultCommandInfo();
            InitializePaymentHeader();
            AddEventHandlers();
            // The preset supplier was set before the handlers, so its invoices load here.
            PopulateInvoiceDue();
            base.InitializeData();
            View.PaymentControl.InitialFocus();
            SetTitle();
        }

        protected override bool Execute()
        {
            // The ticked invoices go with the payment, carrying the AmountApplied values that
            // CalculatePayment summed.
            PaySupplierInvoiceResponse _response = Agent.AccountPayableService.PaySupplierInvoice(new PaySupplierInvoiceRequest()
            {
                Payment         = Payment,
                SupplierInvoices = View.PaymentControl.InvoiceDueGrid.SelectedInvoices
            });
            // On failure the service message is shown and false is returned.
            if (!_response.Success)
            {
                ApplicationManager.MessageShowWarning(_response.Message, "Unable to pay supplier");
            }
            return _response.Success;
        }

        protected override void ProcessDataTobeSaved()
        {
            Payment.Amount          = View.PaymentControl.Amount;
            Payment.EntityId        = View.PaymentControl.SupplierId;
            Payment.Memo            = View.PaymentControl.Memo;
            Payment.PaymentDate     = View.PaymentControl.PaymentDate;
            Payment.PaymentMethodId = View.PaymentControl.PaymentMethodId;
            // The number is a fixed literal, and status and type are always Issued and
            // SupplierPayment.
            Payment.PaymentNumber   = "<<Generated>>";
            Payment.PaymentStatus   = (int)TordeMex.PaymentStatus.Applied;
            Payment.PaymentType     = (int)TordeMex.PaymentType.Supplier;
            Payment.Reference       = View.PaymentControl.Reference;
        }

        protected override void SetTitle()
        {
            View.Title = "Supplier Payment";
        }

        protected override void OnSaved()
        {
            NotifyChanged(RecordState.ModeCommited);
            // Executed carries the saved payment's Id and is raised only when something has
            // subscribed.
            if (Executed != null)
            {
                Executed(Payment.Id);
            }
        }
        protected override void OnDisplaySupplierInvoice()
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
            View.PaymentControl.SupplierChanged                      += PaymentControl_CustomerChanged;
            View.PaymentControl.PaymentAmountChanged                 += PaymentControl_PaymentAmountChanged;
        }

        private void RemoveEventHandlers()
        {
            View.PaymentControl.InvoiceDueGrid.ValueChanged          -= InvoiceDueGrid_ValueChanged;
            View.PaymentControl.InvoiceDueGrid.AmountAppliedChanged -= InvoiceDueGrid_AmountAppliedChanged;
            View.PaymentControl.SupplierChanged                     -= PaymentControl_CustomerChanged;
            View.PaymentControl.PaymentAmountChanged                -= PaymentControl_PaymentAmountChanged;
        }

        /// <summary>
        /// Without command info, the supplier, amount and invoice to tick keep their defaults.
        /// </summary>
        private void PrepareDefaultCommandInfo()
        {
            if (CommandInfo != null)
            {
                Payment.EntityId = CommandInfo.EntityId;
                Payment.Amount   = CommandInfo.Amount;
                this.currentInvoiceId = CommandInfo.TransactionId;
            }
        }
        private void PopulateInvoiceDue()
        {            
            // The list is cleared and any earlier load cancelled even for an empty supplier, so
            // clearing the supplier empties the grid.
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
            _siObserver = GetAllDueSupplierInvoices()
                   .ToObservable(Scheduler.Default)
                   .Buffer(100)
                   .ObserveOn(SynchronizationContext.Current)
                   .Finally(OnInvoicePopulated)
                   .Subscribe(data => _invoices.AddRange(data),
                              ex => ApplicationManager.MessageShowWarning(ex.Message, "Unable to to load Supplier invoices"));
        }

        /// <summary>
        /// As an iterator, the service call waits until enumeration. A failed response throws, and
        /// the Rx error handler shows the message.
        /// </summary>
        private IEnumerable<SupplierInvoiceDueSummary> GetAllDueSupplierInvoices()
        {
            var _response = Agent.AccountPayableService.FindSupplierInvoiceDueSummary(new FindSupplierInvoiceDueRequest
            {
                SupplierId = Payment.EntityId
            });
            if (!_response.Success)
            {
                throw new Exception(_response.Message);
            }
            foreach (var item in _response.SupplierInvoicesDue)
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
            Payment.EntityId = View.PaymentControl.SupplierId;
            View.PaymentControl.CheckAll = false;
            View.PaymentControl.PaymentMethodId = GetSupplierPaymentMethod(Payment.EntityId);
            InitializeSupplierBalance();
            PopulateInvoiceDue();
        }
        void PaymentControl_PaymentAmountChanged(object sender, EventArgs e)
        {
            decimal _amount = View.PaymentControl.Amount;
            // Invoices are visited by earliest due date, then by smallest remaining balance. Each
            // visited one is ticked and gets the lesser of its balance and what is left. For
            // example, 150 over balances 100 and 80 applies 100, then 50, and stops.
            if ((MessageBox.Show(View as Form, "Do you want to distribute the payment to the outstanding supplier invoices?", "Qualetec",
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

        private int GetSupplierPaymentMethod(Guid supplierId)
        {
            // An empty supplier gives payment method 0. Otherwise the first supplier's method is
            // used, with 0 when it has none.
            if (supplierId.Equals(Guid.Empty))
            {
                return 0;
            }
            var _req = new FindSupplierRequest { SupplierId = supplierId };
            var _res = Agent.AccountPayableService.FindSupplier(_req);
            var _supplier = _res.Success ? _res.Suppliers.FirstOrDefault() : null;
            return _supplier != null ? _supplier.PaymentMethodId.GetValueOrDefault() : 0;
        }
        void InvoiceDueGrid_ValueChanged(SupplierInvoiceDueSummary obj)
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

        void InvoiceDueGrid_AmountAppliedChanged(decimal newValue, decimal oldValue, SupplierInvoiceDueSummary obj)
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
            // Amount and TotalPayed are the applied sum over ticked invoices only. InvoiceAmount
            // is the remaining balance of every loaded invoice. With balances 100 and 80 and only
            // 60 applied to the first, the view shows 60, 180 and an OutofBalance of 120.
            decimal _sum = View.PaymentControl.InvoiceDueGrid.SelectedInvoices.Sum(i => i.AmountApplied);
            decimal _outStanding = _invoices.Sum(i => (i.AmountDue - i.PaidAmount));
            View.PaymentControl.Amount = _sum;
            View.PaymentControl.InvoiceAmount = _outStanding;
            View.PaymentControl.TotalPayed = _sum;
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
