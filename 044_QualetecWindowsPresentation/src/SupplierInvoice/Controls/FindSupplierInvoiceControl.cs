/*
 * The supplier invoice search criteria; Search is raised by its button.
 */
using System;
using System.Windows.Forms;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.SupplierInvoice;

namespace Qualetec.Windows.Presentation.SupplierInvoice.Controls
{
    /// <summary>
    /// Supplier invoice search criteria: an invoice-number box, a supplier combo, a status choice
    /// and the bill date filter inherited from DateSearchControl. Search fires from its button only
    /// when the dates pass the base check. StatusId goes through the base Chosen and Choose
    /// helpers.
    /// </summary>
    public class FindSupplierInvoiceControl : DateSearchControl, IFindSupplierInvoiceControl
    {
        private readonly TextBox _number;
        private readonly ComboBox _supplier, _status;

        public FindSupplierInvoiceControl()
        {
            _number = TextField("Invoice no.");
            _supplier = Suppliers("Supplier");
            _status = Choice("Status", typeof(TordeMex.SupplierInvoiceStatus));
            DateFilter(TordeMex.FilterDateType.Bill);
            var search = Field("", new Button { Text = "&Search" });
            // Fires only if someone has subscribed and DatesValid returns true. On invalid dates
            // the click does nothing here.
            search.Click += (s, e) => { if (Search != null && DatesValid()) Search(this, e); };
            Height = 170;
        }

        public event EventHandler Search;
        public event EventHandler Clear;

        public string InvoiceNumber { get { return _number.Text; } set { _number.Text = value; } }
        /// <summary>
        /// Reads Guid.Empty when nothing is selected or the value is not a Guid.
        /// </summary>
        public Guid SupplierId { get { return _supplier.SelectedValue as Guid? ?? Guid.Empty; } set { _supplier.SelectedValue = value; } }
        public int? StatusId { get { return Chosen(_status); } set { Choose(_status, value); } }
    }
}
