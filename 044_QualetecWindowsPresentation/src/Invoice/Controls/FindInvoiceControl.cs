/*
 * The invoice search criteria; Search is raised by its button.
 */
using System;
using System.Windows.Forms;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.Invoice;

namespace Qualetec.Windows.Presentation.Invoice.Controls
{
    /// <summary>
    /// Invoice criteria are added on top of the date filter that the DateSearchControl base class
    /// provides.
    /// </summary>
    public class FindInvoiceControl : DateSearchControl, IFindInvoiceControl
    {
        private readonly TextBox _number, _customer, _invoiceTo, _plate;
        private readonly ComboBox _status;
        private readonly NumericUpDown _category;
        private readonly Button _search;

        public FindInvoiceControl()
        {
            _number = TextField("Invoice no.");
            _customer = TextField("Customer");
            _invoiceTo = TextField("Invoice to");
            _plate = TextField("Registration");
            // Status options come from the TordeMex.InvoiceStatus enum; Chosen and Choose convert
            // between the selection and a nullable id.
            _status = Choice("Status", typeof(TordeMex.InvoiceStatus));
            // The category spinner starts at 0, which InvoiceCategory treats as no category
            // filter.
            _category = Number("Category", 0);
            DateFilter(TordeMex.FilterDateType.Invoice);
            _search = Field("", new Button { Text = "&Search" });
            // Search fires only when a handler is attached and DatesValid accepts the dates;
            // otherwise the click does nothing.
            _search.Click += (s, e) => { if (Search != null && DatesValid()) Search(this, e); };
            Height = 250;
        }

        public event EventHandler Search;
        public event EventHandler Clear;

        public string InvoiceNumber { get { return _number.Text; } set { _number.Text = value; } }
        public string CustomerName { get { return _customer.Text; } set { _customer.Text = value; } }
        public string InvoiceToName { get { return _invoiceTo.Text; } set { _invoiceTo.Text = value; } }
        public string VehiclePlateNumber { get { return _plate.Text; } set { _plate.Text = value; } }
        /// <summary>
        /// Write-only; disabling the button also means a click can no longer raise Search.
        /// </summary>
        public bool AllowSearch { set { _search.Enabled = value; } }
        public int? StatusId { get { return Chosen(_status); } set { Choose(_status, value); } }
        /// <summary>
        /// A spinner value of 0 reads back as null and 3 as 3; setting null writes 0, so category 0
        /// itself can't be searched for.
        /// </summary>
        public int? InvoiceCategory { get { return _category.Value == 0 ? (int?)null : (int)_category.Value; } set { _category.Value = value ?? 0; } }
    }
}
