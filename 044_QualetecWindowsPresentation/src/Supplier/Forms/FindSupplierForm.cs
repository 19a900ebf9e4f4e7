/*
 * Find suppliers, and start a purchase order, bill, credit note or payment for the selected one.
 */
using System;
using System.Windows.Forms;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.Presentation.Supplier.Controls;
using Qualetec.Windows.View.Supplier;

namespace Qualetec.Windows.Presentation.Supplier.Forms
{
    /// <summary>
    /// Supplier find screen with search criteria above a supplier grid and four action buttons: new
    /// order, new bill, new credit note and pay bills. Each button raises the matching event. The
    /// Allow setters enable or disable the buttons, and AllowEdit and AllowDelete go to the grid.
    /// </summary>
    public class FindSupplierForm : SearchForm, IFindSupplierView
    {
        private readonly SearchSupplierControl _search = new SearchSupplierControl();
        private readonly SupplierGrid _grid = new SupplierGrid();
        private readonly Button _order, _invoice, _creditNote, _pay;

        public FindSupplierForm()
        {
            Arrange(_search, _grid);
            // The event is passed as a lambda, which reads it later. At construction no handler
            // can have subscribed yet.
            _order = Action("New &order", () => NewOrder);
            _invoice = Action("New &bill", () => NewSupplierInvoice);
            _creditNote = Action("New &credit note", () => NewCreditNote);
            _pay = Action("&Pay bills", () => PayPurchaseInvoice);
        }

        public event EventHandler NewOrder;
        public event EventHandler NewSupplierInvoice;
        public event EventHandler NewCreditNote;
        public event EventHandler PayPurchaseInvoice;

        /// <summary>
        /// Forwarded to the grid, which owns the edit and delete behaviour.
        /// </summary>
        public bool AllowEdit { set { _grid.AllowEdit = value; } }
        public bool AllowDelete { set { _grid.AllowDelete = value; } }
        public ISearchSupplierControl SearchSupplier { get { return _search; } }
        public ISupplierGrid SupplierGrid { get { return _grid; } }
        /// <summary>
        /// Sets Enabled only, so a disallowed button stays visible but greyed out.
        /// </summary>
        public bool AllowNewOrder { set { _order.Enabled = value; } }
        public bool AllowNewSupplierInvoice { set { _invoice.Enabled = value; } }
        public bool AllowNewCreditNote { set { _creditNote.Enabled = value; } }
        public bool AllowPayPurchaseInvoice { set { _pay.Enabled = value; } }
    }
}
