/*
 * The supplier invoice search criteria; Search is raised by its button.
 */
using System;
using System.Windows.Forms;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.SupplierInvoice;

namespace Qualetec.Windows.Presentation.SupplierInvoice.Controls
{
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
            var search = Field("", new Button { Text = "&Search" });
            search.Click += (s, e) => { if (Search != null) Search(this, e); };
            Height = 130;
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
}
