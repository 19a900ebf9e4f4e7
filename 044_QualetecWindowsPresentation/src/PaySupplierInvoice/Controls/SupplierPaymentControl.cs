/*
 * A supplier payment: supplier and balance, amount, method, date, reference and memo, the invoices
 * it pays and the running totals. Setup loads the suppliers.
 */
using System;
using System.Windows.Forms;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.SupplierPayment;

namespace Qualetec.Windows.Presentation.PaySupplierInvoice.Controls
{
    /// <summary>
    /// Holds the supplier fields and an embedded invoice grid, plus three labels the presenter
    /// fills with totals. Setup must run before a supplier can be selected.
    /// </summary>
    public class SupplierPaymentControl : FieldControl, ISupplierPaymentControl
    {
        private readonly ComboBox _supplier, _method;
        private readonly NumericUpDown _amount;
        private readonly TextBox _reference, _memo;
        private readonly DateTimePicker _date;
        /// <summary>
        /// True only while the Amount setter is writing the value. This lets the ValueChanged
        /// handler ignore changes made by the presenter.
        /// </summary>
        private bool _settingAmount;
        private readonly Label _balance, _invoiceAmount, _paid, _outOfBalance;
        private readonly SupplierInvoiceDueGrid _invoices;

        public SupplierPaymentControl()
        {
            // The supplier list starts empty and is filled by Setup.
            _supplier = Combo("Supplier", null, "SupplierName", "Id");
            _balance = Field("Balance", new Label());
            _amount = Number("Amount");
            _method = Combo("Payment method", EnumItems(typeof(TordeMex.PaymentMethod)));
            _date = Field("Date", new DateTimePicker());
            _reference = TextField("Reference");
            _memo = TextField("Memo");
            // The invoice grid sits inside this control as one of its fields. The presenter
            // reaches it through InvoiceDueGrid.
            _invoices = Field("Invoices", new SupplierInvoiceDueGrid { Height = 200 });
            _invoiceAmount = Field("Invoice amount", new Label());
            _paid = Field("Total paid", new Label());
            _outOfBalance = Field("Out of balance", new Label());
            // Also fires for supplier selection changes made from code.
            _supplier.SelectedIndexChanged += (s, e) => { if (SupplierChanged != null) SupplierChanged(this, e); };
            _amount.ValueChanged += (s, e) => { if (!_settingAmount && PaymentAmountChanged != null) PaymentAmountChanged(this, e); };   // the user's change, not the presenter's
        }

        public event EventHandler PaymentAmountChanged;
        public event EventHandler SupplierChanged;

        /// <summary>
        /// Returns Guid.Empty when no supplier is selected.
        /// </summary>
        public Guid SupplierId { get { return _supplier.SelectedValue as Guid? ?? Guid.Empty; } set { _supplier.SelectedValue = value; } }
        /// <summary>
        /// For example, when the presenter sets Amount to 250, no PaymentAmountChanged is raised.
        /// When the user types 250, it is.
        /// </summary>
        public decimal Amount { get { return _amount.Value; } set { _settingAmount = true; _amount.Value = value; _settingAmount = false; } }
        public int PaymentMethodId { get { return _method.SelectedValue as int? ?? 0; } set { _method.SelectedValue = value; } }
        public decimal SupplierBalance { set { _balance.Text = value.ToString("N2"); } }
        public string Reference { get { return _reference.Text; } set { _reference.Text = value; } }
        /// <summary>
        /// Drops the time of day.
        /// </summary>
        public DateTime PaymentDate { get { return _date.Value.Date; } set { _date.Value = value; } }
        public string Memo { get { return _memo.Text; } set { _memo.Text = value; } }
        public ISupplierInvoiceDueGrid InvoiceDueGrid { get { return _invoices; } }
        public decimal InvoiceAmount { set { _invoiceAmount.Text = value.ToString("N2"); } }
        public decimal TotalPayed { set { _paid.Text = value.ToString("N2"); } }
        /// <summary>
        /// The three total labels can only be set. Each shows its value with two decimals in the
        /// current culture.
        /// </summary>
        public decimal OutofBalance { set { _outOfBalance.Text = value.ToString("N2"); } }
        public bool CheckAll { set { _invoices.CheckAll = value; } }
        /// <summary>
        /// Limited editing locks the supplier, amount and invoices, but leaves method, date,
        /// reference and memo editable.
        /// </summary>
        public bool AllowLimitedEdit { set { _supplier.Enabled = _amount.Enabled = _invoices.Enabled = !value; } }

        public void Setup()
        {
            var response = Agent.AccountPayableService.FindSupplierSummary(new FindSupplierSummaryRequest());
            // If the call fails, the supplier list stays empty.
            if (response.Success) _supplier.DataSource = response.Suppliers;
        }

        public void InitialFocus()
        {
            // Focus starts on the supplier.
            _supplier.Focus();
        }
    }
}
