/*
 * A supplier invoice: supplier, payment term, numbers, dates, status, the work order it is for, memo,
 * its line items and totals. Setup loads the suppliers and payment terms.
 */
using System;
using System.Windows.Forms;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Windows.Controls.Button;
using Qualetec.Windows.Desktop.Controls.LineItem;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.LineItem;
using Qualetec.Windows.View.SupplierInvoice;

namespace Qualetec.Windows.Presentation.SupplierInvoice.Controls
{
    /// <summary>
    /// Edits a supplier invoice. Supplier, term and status are combos, and a line-item grid sits
    /// above read-only total labels. Changes to the supplier, term, date and work-order number are
    /// raised as events for the view's owner to react to, and the grid's button clicks are passed
    /// on. Setup must run first. It prepares the grid, loads suppliers and payment terms from the
    /// payables and receivables services, and sets the status to Open. The totals and tax type are
    /// write-only, so values are pushed in from outside.
    /// </summary>
    public class SupplierInvoiceControl : FieldControl, ISupplierInvoiceControl
    {
        private readonly TextBox _number, _order, _workOrder, _memo;
        private readonly DateTimePicker _date, _due;
        private readonly ComboBox _supplier, _term, _status;
        private readonly Label _subtotal, _tax, _total, _taxType;
        private readonly LineItemGrid _lineItems;

        public SupplierInvoiceControl()
        {
            _number = TextField("Invoice no.");
            _order = TextField("Order no.");
            _date = Field("Date", new DateTimePicker());
            _due = Date("Due");
            _supplier = Combo("Supplier", null, "SupplierName", "Id");
            _term = Combo("Payment term", null, "PaymentTermName", "Id");
            _status = Combo("Status", EnumItems(typeof(TordeMex.SupplierInvoiceStatus)));
            // The status is shown but cannot be picked here, and only the StatusId setter changes
            // it.
            _status.Enabled = false;
            _workOrder = TextField("Work order no.");
            _memo = TextField("Memo");
            _lineItems = Field("Line items", new LineItemGrid { Height = 240 });
            _subtotal = Field("Subtotal", new Label());
            _taxType = Field("Tax type", new Label());
            _tax = Field("Tax", new Label());
            _total = Field("Total", new Label());
            // Assigning DataSource in Setup can select the first item, so this event may fire
            // during Setup.
            _supplier.SelectedIndexChanged += (s, e) => { if (SelectedSupplierChanged != null) SelectedSupplierChanged(this, e); };
            _term.SelectedIndexChanged += (s, e) => { if (PaymentTermChanged != null) PaymentTermChanged(this, e); };
            _date.ValueChanged += (s, e) => { if (InvoiceDateChanged != null) InvoiceDateChanged(this, e); };
            // Raised on Leave, not per keystroke, so it fires whenever focus leaves the box, even
            // with the text unchanged.
            _workOrder.Leave += (s, e) => { if (WorkOrderNumberChanged != null) WorkOrderNumberChanged(this, e); };
            // Forwards the grid's own sender, not this control, along with its other two
            // arguments.
            _lineItems.ButtonClick += (s, t, e) => { if (GridActionClick != null) GridActionClick(s, t, e); };
        }

        public event ButtonClickEventHandler GridActionClick;
        public event EventHandler SelectedSupplierChanged;
        public event EventHandler PaymentTermChanged;
        public event EventHandler InvoiceDateChanged;
        public event EventHandler WorkOrderNumberChanged;

        /// <summary>
        /// Guid.Empty when nothing is selected. The setter passes the Guid unchanged, so Guid.Empty
        /// selects nothing unless an item has that id.
        /// </summary>
        public Guid SupplierId { get { return _supplier.SelectedValue as Guid? ?? Guid.Empty; } set { _supplier.SelectedValue = value; } }
        public Guid PaymentTermId { get { return _term.SelectedValue as Guid? ?? Guid.Empty; } set { _term.SelectedValue = value; } }
        public string OrderNumber { get { return _order.Text; } set { _order.Text = value; } }
        /// <summary>
        /// Read straight from a picker with no check box, so it always has a value and keeps the
        /// time of day. The due date, by contrast, can be null through GetDate.
        /// </summary>
        public DateTime SupplierInvoiceDate { get { return _date.Value; } set { _date.Value = value; } }
        public DateTime? SupplierInvoiceDueDate { get { return GetDate(_due); } set { SetDate(_due, value); } }
        public string SupplierInvoiceNumber { get { return _number.Text; } set { _number.Text = value; } }
        public string Memo { get { return _memo.Text; } set { _memo.Text = value; } }
        /// <summary>
        /// N2 shows two decimals with group separators, so 1500 is displayed as "1,500.00" in an
        /// English culture.
        /// </summary>
        public decimal Subtotal { set { _subtotal.Text = value.ToString("N2"); } }
        public decimal TaxTotal { set { _tax.Text = value.ToString("N2"); } }
        public string TaxType { set { _taxType.Text = value; } }
        public decimal Total { set { _total.Text = value.ToString("N2"); } }
        /// <summary>
        /// Reads 0 when nothing is selected or the value is not an int.
        /// </summary>
        public int StatusId { get { return _status.SelectedValue as int? ?? 0; } set { _status.SelectedValue = value; } }
        public string WorkOrderNumber { get { return _workOrder.Text; } set { _workOrder.Text = value; } }
        public ILineItemGrid LineItemsControl { get { return _lineItems; } }
        public bool AllowEditSupplier { set { _supplier.Enabled = value; } }

        public void Setup()
        {
            // The line-item grid is set up before the combos get their lists. Each list is
            // assigned only on a successful response and is otherwise left empty.
            _lineItems.Setup();
            var suppliers = Agent.AccountPayableService.FindSupplierSummary(new FindSupplierSummaryRequest());
            if (suppliers.Success) _supplier.DataSource = suppliers.Suppliers;
            var terms = Agent.AccountReceivableService.FindPaymentTerm(new FindPaymentTermRequest());
            if (terms.Success) _term.DataSource = terms.PaymentTerms;
            // A freshly set-up invoice shows Open. A status set later through StatusId replaces
            // it.
            StatusId = (int)TordeMex.SupplierInvoiceStatus.Open;
        }
    }
}
