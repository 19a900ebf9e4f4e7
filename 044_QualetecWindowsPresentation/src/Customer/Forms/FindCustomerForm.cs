/*
 * Find (or pick) customers, and start a quote, work order, invoice, credit note or payment for
 * the selected one.
 */
using System;
using System.Windows.Forms;
using Qualetec.Windows.Controls.Button;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.Presentation.Customer.Controls;
using Qualetec.Windows.View.Customer;

namespace Qualetec.Windows.Presentation.Customer.Forms
{
    public class FindCustomerForm : SearchForm, IFindCustomerView
    {
        private readonly SearchCustomerControl _search = new SearchCustomerControl();
        private readonly CustomerGrid _grid = new CustomerGrid();
        /// <summary>
        /// These buttons are kept in fields so the Allow and Display setters below can enable or
        /// show them after construction.
        /// </summary>
        private readonly Button _quote, _invoice, _workOrder, _creditNote, _payment, _merge, _accept;

        public FindCustomerForm()
        {
            Arrange(_search, _grid);
            // Each lambda reads the event when it runs, not now. No handler can be attached while
            // the constructor runs, so reading at click time picks up handlers the presenter
            // subscribes later.
            _quote = Action("New &quote", () => NewQuote);
            _workOrder = Action("New &work order", () => NewWorkOrder);
            _invoice = Action("New &invoice", () => NewInvoice);
            _creditNote = Action("New &credit note", () => NewCreditNote);
            _payment = Action("Receive &payment", () => ReceivePayment);
            _merge = Action("&Merge", () => MergeCustomer);
            // OK has no event of its own: its lambda returns a handler that raises a Select button
            // click through RaiseButtonClick.
            _accept = Action("&OK", () => (s, e) => RaiseButtonClick(ButtonType.Select));
            // Hidden until DisplaySelect is set to true.
            _accept.Visible = false;
        }

        public event EventHandler NewQuote;
        public event EventHandler NewInvoice;
        public event EventHandler NewWorkOrder;
        public event EventHandler NewCreditNote;
        public event EventHandler ReceivePayment;
        public event EventHandler MergeCustomer;

        /// <summary>
        /// Setters only: the presenter pushes these permissions in, and nothing here reads them
        /// back.
        /// </summary>
        public bool AllowEdit { set { _grid.AllowEdit = value; } }
        public bool AllowDelete { set { _grid.AllowDelete = value; } }
        /// <summary>
        /// Enabled rather than Visible is used, so a denied action stays on screen but cannot be
        /// clicked.
        /// </summary>
        public bool AllowNewQuote { set { _quote.Enabled = value; } }
        public bool AllowNewInvoice { set { _invoice.Enabled = value; } }
        public bool AllowNewWorkOrder { set { _workOrder.Enabled = value; } }
        public bool AllowNewCreditNote { set { _creditNote.Enabled = value; } }
        public bool AllowReceivePayment { set { _payment.Enabled = value; } }
        public bool AllowMergeCustomr { set { _merge.Enabled = value; } }
        public ISearchCustomerControl SearchCustomer { get { return _search; } }
        public ICustomerGrid CustomerGrid { get { return _grid; } }
        /// <summary>
        /// Shows or hides the grid's select button and the OK button together, so the two ways of
        /// selecting appear as a pair.
        /// </summary>
        public bool DisplaySelect { set { _grid.DisplaySelectButton = value; _accept.Visible = value; } }
        public bool DisplayEdit { set { _grid.DisplayEditButton = value; } }
        public bool DisplayDelete { set { _grid.DisplayDeleteButton = value; } }
        public bool AllowSelect { set { _grid.AllowSelect = value; } }
        /// <summary>
        /// Sets whether OK is enabled, separately from whether it is shown; the button is usable
        /// only when both are true.
        /// </summary>
        public bool AllowAcceptButton { set { _accept.Enabled = value; } }
    }
}
