/*
 * The invoice search criteria; Search is raised by its button.
 */
using System;
using System.Windows.Forms;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.Invoice;

namespace Qualetec.Windows.Presentation.Invoice.Controls
{
    public class FindInvoiceControl : FieldControl, IFindInvoiceControl
    {
        private readonly TextBox _number, _customer, _invoiceTo, _plate;
        private readonly DateTimePicker _start, _end;
        private readonly Button _search;

        public FindInvoiceControl()
        {
            _number = TextField("Invoice no.");
            _customer = TextField("Customer");
            _invoiceTo = TextField("Invoice to");
            _plate = TextField("Registration");
            _start = Date("From");
            _end = Date("To");
            _start.Checked = _end.Checked = false;
            _search = Field("", new Button { Text = "&Search" });
            _search.Click += (s, e) => { if (Search != null) Search(this, e); };
            Height = 220;
        }

        public event EventHandler Search;
        public event EventHandler Clear;

        public string InvoiceNumber { get { return _number.Text; } set { _number.Text = value; } }
        public string CustomerName { get { return _customer.Text; } set { _customer.Text = value; } }
        public string InvoiceToName { get { return _invoiceTo.Text; } set { _invoiceTo.Text = value; } }
        public string VehiclePlateNumber { get { return _plate.Text; } set { _plate.Text = value; } }
        public bool AllowSearch { set { _search.Enabled = value; } }
        public int? StatusId { get; set; }
        public int? InvoiceCategory { get; set; }
        public int? DateTypeFilter { get; set; }
        public DateTime? StartDate { get { return GetDate(_start); } set { SetDate(_start, value); } }
        public DateTime? EndDate { get { return GetDate(_end); } set { SetDate(_end, value); } }
        public int? Period { get; set; }
    }
}
