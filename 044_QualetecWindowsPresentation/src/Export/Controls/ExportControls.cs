/*
 * The export choices: all records or only the active ones for customers and vehicles, and for
 * invoices either all of them or those meeting the invoice search criteria.
 */
using System;
using System.Windows.Forms;
using Qualetec.Windows.View.Export;
using Qualetec.Windows.Presentation.Common;

namespace Qualetec.Windows.Presentation.Export.Controls
{
    /// <summary>
    /// Three option panels, one for each export kind, are built on the base field layout, and each
    /// has an All check box exposed as All. For customers and vehicles the box only widens the
    /// export to inactive or discontinued records. For invoices it disables every criterion field
    /// while checked. The invoice panel also has the search properties its interface asks for, and
    /// several of them are kept only in memory with no field on screen.
    /// </summary>
    public class ExportCustomerControl : FieldControl, IExportCustomerControl
    {
        private readonly CheckBox _all;

        public ExportCustomerControl() { _all = Check("Include inactive"); }

        public bool All { get { return _all.Checked; } set { _all.Checked = value; } }
    }

    public class ExportVehicleControl : FieldControl, IExportVehicleControl
    {
        private readonly CheckBox _all;

        public ExportVehicleControl() { _all = Check("Include discontinued"); }

        public bool All { get { return _all.Checked; } set { _all.Checked = value; } }
    }

    public class ExportInvoiceControl : FieldControl, IExportInvoiceControl
    {
        private readonly CheckBox _all;
        private readonly TextBox _number, _customer, _invoiceTo, _plate;
        private readonly DateTimePicker _start, _end;

        public ExportInvoiceControl()
        {
            _all = Check("All invoices");
            _number = TextField("Invoice number");
            _customer = TextField("Customer");
            _invoiceTo = TextField("Invoice to");
            _plate = TextField("Plate number");
            _start = Date("From");
            _end = Date("To");
            // This runs on every change of the box, including one made through All, so the fields
            // follow a value set by the presenter too.
            _all.CheckedChanged += (s, e) => { foreach (Control c in new Control[] { _number, _customer, _invoiceTo, _plate, _start, _end }) c.Enabled = !_all.Checked; };
        }

        public event EventHandler Search;
        public event EventHandler Clear;

        public bool All { get { return _all.Checked; } set { _all.Checked = value; } }
        public string InvoiceNumber { get { return _number.Text; } set { _number.Text = value; } }
        public string CustomerName { get { return _customer.Text; } set { _customer.Text = value; } }
        public string InvoiceToName { get { return _invoiceTo.Text; } set { _invoiceTo.Text = value; } }
        public string VehiclePlateNumber { get { return _plate.Text; } set { _plate.Text = value; } }
        public bool AllowSearch { set { } }
        /// <summary>
        /// These are auto-properties with no control behind them, so values set by the presenter
        /// come back unchanged and the user cannot edit them.
        /// </summary>
        public int? StatusId { get; set; }
        public int? InvoiceCategory { get; set; }
        public int? DateTypeFilter { get; set; }
        public DateTime? StartDate { get { return GetDate(_start); } set { SetDate(_start, value); } }
        public DateTime? EndDate { get { return GetDate(_end); } set { SetDate(_end, value); } }
        public int? Period { get; set; }
    }
}
