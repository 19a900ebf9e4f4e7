/*
 * A received payment: customer and balance, amount, method, date, reference and memo, the invoices
 * it pays and the running totals. Setup loads the customers.
 */
using System;
using System.Windows.Forms;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.ReceivePayment;

namespace Qualetec.Windows.Presentation.ReceivePayment.Controls
{
    /// <summary>
    /// Received payment editor. It exposes fields and footer totals to a presenter, which works out
    /// the balances and amounts.
    /// </summary>
    public class ReceivePaymentControl : FieldControl, IReceivePaymentControl
    {
        private readonly ComboBox _customer, _method;
        private readonly NumericUpDown _amount;
        private readonly TextBox _reference, _memo;
        private readonly DateTimePicker _date;
        /// <summary>
        /// True only while the Amount setter writes the box. The ValueChanged from that write then
        /// does not raise ReceiveAmountChanged.
        /// </summary>
        private bool _settingAmount;
        private readonly Label _balance, _invoiceAmount, _paid, _outOfBalance;
        private readonly InvoiceDueGrid _invoices;
        /// <summary>
        /// The last customer id set through CustomerId. It is returned when the combo holds no
        /// Guid.
        /// </summary>
        private Guid _customerId;

        public ReceivePaymentControl()
        {
            _customer = Combo("Customer", null, "CustomerName", "Id");
            _balance = Field("Balance", new Label());
            _amount = Number("Amount");
            // The payment methods come from the PaymentMethod enum and are filled at construction,
            // so Setup does not reload them.
            _method = Combo("Payment method", EnumItems(typeof(TordeMex.PaymentMethod)));
            _date = Field("Date", new DateTimePicker());
            _reference = TextField("Reference");
            _memo = TextField("Memo");
            _invoices = Field("Invoices", new InvoiceDueGrid { Height = 200 });
            _invoiceAmount = Field("Invoice amount", new Label());
            _paid = Field("Total received", new Label());
            _outOfBalance = Field("Out of balance", new Label());
            _customer.SelectedIndexChanged += (s, e) => { if (CustomerChanged != null) CustomerChanged(this, e); };
            _amount.ValueChanged += (s, e) => { if (!_settingAmount && ReceiveAmountChanged != null) ReceiveAmountChanged(this, e); };   // the user's change, not the presenter's
        }

        public event EventHandler ReceiveAmountChanged;
        public event EventHandler CustomerChanged;

        // A customer missing from the list (the cash sales customer) is kept as it was set.
        public Guid CustomerId { get { return _customer.SelectedValue as Guid? ?? _customerId; } set { _customerId = value; _customer.SelectedValue = value; } }
        /// <summary>
        /// Raises the flag around the write. For example, the presenter setting 500 changes the box
        /// without raising ReceiveAmountChanged, while a user typing 500 does raise it. The value
        /// must lie within the box's Minimum and Maximum.
        /// </summary>
        public decimal Amount { get { return _amount.Value; } set { _settingAmount = true; _amount.Value = value; _settingAmount = false; } }
        /// <summary>
        /// Reads 0 when no method is selected.
        /// </summary>
        public int PaymentMethodId { get { return _method.SelectedValue as int? ?? 0; } set { _method.SelectedValue = value; } }
        public decimal CustomerBalance { set { _balance.Text = value.ToString("N2"); } }
        public string Reference { get { return _reference.Text; } set { _reference.Text = value; } }
        /// <summary>
        /// The time of day is dropped: a value of 14:30 on a date reads as that date at midnight.
        /// </summary>
        public DateTime PaymentDate { get { return _date.Value.Date; } set { _date.Value = value; } }
        public string Memo { get { return _memo.Text; } set { _memo.Text = value; } }
        public IInvoiceDueGrid InvoiceDueGrid { get { return _invoices; } }
        public decimal InvoiceAmount { set { _invoiceAmount.Text = value.ToString("N2"); } }
        public decimal TotalReceive { set { _paid.Text = value.ToString("N2"); } }
        public decimal OutofBalance { set { _outOfBalance.Text = value.ToString("N2"); } }
        public bool CheckAll { set { _invoices.CheckAll = value; } }
        /// <summary>
        /// True locks the customer, amount and invoices; false unlocks them. IsCashSaleInvoice also
        /// sets the customer's Enabled, so whichever setter runs last decides it.
        /// </summary>
        public bool AllowLimitedEdit { set { _customer.Enabled = _amount.Enabled = _invoices.Enabled = !value; } }
        public bool IsCashSaleInvoice { set { _customer.Enabled = !value; } }
        /// <summary>
        /// Shows or hides all three footer totals together.
        /// </summary>
        public bool ShowFooter { set { _invoiceAmount.Visible = _paid.Visible = _outOfBalance.Visible = value; } }

        /// <summary>
        /// Loads only the customers. A failed lookup leaves the combo unbound.
        /// </summary>
        public void Setup()
        {
            var response = Agent.AccountReceivableService.FindCustomerSummary(new FindCustomerSummaryRequest());
            if (response.Success) _customer.DataSource = response.Customers;
        }

        public void InitialFocus()
        {
            _customer.Focus();
        }
    }
}
