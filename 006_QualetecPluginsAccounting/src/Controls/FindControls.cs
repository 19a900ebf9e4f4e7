/*
 * The search criteria of the export controls; Search (and Clear) are raised by their buttons.
 */
using System;
using System.Windows.Forms;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.Invoice;
using Qualetec.Windows.View.SupplierInvoice;

namespace Qualetec.Plugins.Accounting.Controls
{
    /// <summary>
    /// Invoice search criteria: only the invoice number and the From and To dates have controls
    /// behind them. Customer, invoice-to name, plate, status, category, date type and period are
    /// plain properties the form never shows or changes.
    /// </summary>
    public class FindInvoiceControl : FieldControl, IFindInvoiceControl
    {
        private readonly TextBox _number;
        private readonly DateTimePicker _start, _end;
        private readonly Button _search;

        public FindInvoiceControl()
        {
            _number = TextField("Invoice no.");
            _start = Date("From");
            _end = Date("To");
            // Both date pickers begin with their check box cleared, so neither end of the range is
            // chosen when the form opens.
            _start.Checked = _end.Checked = false;
            // The Search button is kept in a field so that AllowSearch can enable or disable it
            // later.
            _search = Field("", new Button { Text = "&Search" });
            // Search is raised with this control as sender and the click's EventArgs; with no
            // handler attached the click does nothing.
            _search.Click += (s, e) => { if (Search != null) Search(this, e); };
            Height = 130;
        }

        public event EventHandler Search;
        public event EventHandler Clear;

        public bool IsDirty { get; set; }
        /// <summary>
        /// InvoiceNumber reads and writes the text box directly, so it returns an empty string
        /// rather than null when nothing is typed.
        /// </summary>
        public string InvoiceNumber { get { return _number.Text; } set { _number.Text = value; } }
        public string CustomerName { get; set; }
        public string InvoiceToName { get; set; }
        public string VehiclePlateNumber { get; set; }
        public bool AllowSearch { set { _search.Enabled = value; } }
        public int? StatusId { get; set; }
        public int? InvoiceCategory { get; set; }
        public int? DateTypeFilter { get; set; }
        /// <summary>
        /// The dates go through FieldControl's GetDate and SetDate on the pickers rather than being
        /// stored here.
        /// </summary>
        public DateTime? StartDate { get { return GetDate(_start); } set { SetDate(_start, value); } }
        public DateTime? EndDate { get { return GetDate(_end); } set { SetDate(_end, value); } }
        public int? Period { get; set; }

        public void Setup()
        {
        }
    }

    /// <summary>
    /// Supplier invoice criteria: the same number and date fields plus Search and Clear buttons;
    /// SupplierId, StatusId, DateTypeFilter and Period are plain properties.
    /// </summary>
    public class FindSupplierInvoiceControl : FieldControl, IFindSupplierInvoiceControl
    {
        private readonly TextBox _number;
        private readonly DateTimePicker _start, _end;

        public FindSupplierInvoiceControl()
        {
            _number = TextField("Invoice no.");
            _start = Date("From");
            _end = Date("To");
            _start.Checked = _end.Checked = false;
            Field("", new Button { Text = "&Search" }).Click += (s, e) => { if (Search != null) Search(this, e); };
            // Clear empties the number and both dates first and raises Clear afterwards, so
            // handlers already see the reset criteria.
            Field("", new Button { Text = "C&lear" }).Click += (s, e) =>
            {
                InvoiceNumber = string.Empty;
                StartDate = EndDate = null;
                if (Clear != null) Clear(this, e);
            };
            Height = 160;
        }

        public event EventHandler Search;
        public event EventHandler Clear;

        public string InvoiceNumber { get { return _number.Text; } set { _number.Text = value; } }
        public Guid SupplierId { get; set; }
        public int? StatusId { get; set; }
        public int? DateTypeFilter { get; set; }
        public DateTime? StartDate { get { return GetDate(_start); } set { SetDate(_start, value); } }
        public DateTime? EndDate { get { return GetDate(_end); } set { SetDate(_end, value); } }
        public int? Period { get; set; }
    }

    /// <summary>
    /// Supplier search: the name, an include-inactive check box and the date range are controls;
    /// only Search is raised, and DateTypeFilter and Period are plain properties.
    /// </summary>
    public class FindSupplierControl : FieldControl
    {
        private readonly TextBox _name;
        private readonly CheckBox _inactive;
        private readonly DateTimePicker _start, _end;

        public FindSupplierControl()
        {
            _name = TextField("Supplier");
            _inactive = Check("Include inactive");
            _start = Date("From");
            _end = Date("To");
            _start.Checked = _end.Checked = false;
            Field("", new Button { Text = "&Search" }).Click += (s, e) => { if (Search != null) Search(this, e); };
            Height = 160;
        }

        public event EventHandler Search;

        public string SupplierName { get { return _name.Text; } set { _name.Text = value; } }
        public bool IncludeInActive { get { return _inactive.Checked; } set { _inactive.Checked = value; } }
        public int? DateTypeFilter { get; set; }
        public DateTime? StartDate { get { return GetDate(_start); } set { SetDate(_start, value); } }
        public DateTime? EndDate { get { return GetDate(_end); } set { SetDate(_end, value); } }
        public int? Period { get; set; }
    }
}
