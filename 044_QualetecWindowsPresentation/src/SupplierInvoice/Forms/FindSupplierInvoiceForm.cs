/*
 * Find supplier invoices; pay the selected one, credit it or receive a refund of a credit note.
 */
using System;
using System.Windows.Forms;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.Presentation.SupplierInvoice.Controls;
using Qualetec.Windows.View.SupplierInvoice;

namespace Qualetec.Windows.Presentation.SupplierInvoice.Forms
{
    /// <summary>
    /// Supplier invoice find screen with search criteria above an invoice grid and three action
    /// buttons: pay, credit note and receive payment. Each button raises the matching event. The
    /// Allow setters enable or disable the buttons, and AllowEdit and AllowDelete go to the grid.
    /// </summary>
    public class FindSupplierInvoiceForm : SearchForm, IFindSupplierInvoiceView
    {
        private readonly FindSupplierInvoiceControl _search = new FindSupplierInvoiceControl();
        private readonly SupplierInvoiceGrid _grid = new SupplierInvoiceGrid();
        private readonly Button _pay, _credit, _receive;

        public FindSupplierInvoiceForm()
        {
            Arrange(_search, _grid);
            // A lambda reads the event at click time, since no handler can be subscribed while the
            // constructor runs.
            _pay = Action("&Pay", () => PayPurchaseInvoice);
            _credit = Action("&Credit note", () => CreateCreditNote);
            _receive = Action("&Receive payment", () => ReceivePayment);
        }

        public event EventHandler PayPurchaseInvoice;
        public event EventHandler CreateCreditNote;
        public event EventHandler ReceivePayment;

        /// <summary>
        /// Forwarded to the grid rather than kept on the form.
        /// </summary>
        public bool AllowEdit { set { _grid.AllowEdit = value; } }
        public bool AllowDelete { set { _grid.AllowDelete = value; } }
        public IFindSupplierInvoiceControl FindSupplierInvoice { get { return _search; } }
        public ISupplierInvoiceGrid SupplierInvoiceGrid { get { return _grid; } }
        /// <summary>
        /// Sets Enabled only, so the button stays visible.
        /// </summary>
        public bool AllowPayPurchaseInvoice { set { _pay.Enabled = value; } }
        public bool AllowCreateCreditNote { set { _credit.Enabled = value; } }
        public bool AllowReceivePayment { set { _receive.Enabled = value; } }
    }
}
