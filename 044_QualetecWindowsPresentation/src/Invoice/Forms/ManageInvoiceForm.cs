/*
 * Find invoices; receive or issue a payment, credit, link to a customer or duplicate the selected one.
 */
using System;
using System.Windows.Forms;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.Presentation.Invoice.Controls;
using Qualetec.Windows.View.Invoice;

namespace Qualetec.Windows.Presentation.Invoice.Forms
{
    /// <summary>
    /// Search form with invoice criteria, a result grid and five action buttons; each button only
    /// raises its event, and a subscriber decides what to do with the selected invoice.
    /// </summary>
    public class ManageInvoiceForm : SearchForm, IManageInvoiceView
    {
        private readonly FindInvoiceControl _search = new FindInvoiceControl();
        private readonly InvoiceGrid _grid = new InvoiceGrid();
        private readonly Button _receive, _issue, _credit, _link, _duplicate;

        public ManageInvoiceForm()
        {
            Arrange(_search, _grid);
            // Each button gets a lambda that reads the event field when invoked rather than its
            // value now, which is still null while the constructor runs.
            _receive = Action("&Receive payment", () => ReceivePayment);
            _issue = Action("&Issue payment", () => IssuePayment);
            _credit = Action("&Credit note", () => CreateCreditNote);
            _link = Action("&Link to customer", () => LinkToCustomer);
            _duplicate = Action("D&uplicate", () => Duplicate);
        }

        public event EventHandler CreateCreditNote;
        public event EventHandler ReceivePayment;
        public event EventHandler IssuePayment;
        public event EventHandler LinkToCustomer;
        public event EventHandler Duplicate;

        public IFindInvoiceControl FindInvoiceControl { get { return _search; } }
        public IInvoiceGrid InvoiceGrid { get { return _grid; } }
        /// <summary>
        /// Edit and delete permissions go to the grid, while the other Allow setters enable or
        /// disable this form's own buttons.
        /// </summary>
        public bool AllowEdit { set { _grid.AllowEdit = value; } }
        public bool AllowDelete { set { _grid.AllowDelete = value; } }
        public bool AllowReceivePayment { set { _receive.Enabled = value; } }
        public bool AllowIssuePayment { set { _issue.Enabled = value; } }
        public bool AllowCreateCreditNote { set { _credit.Enabled = value; } }
        public bool AllowLinkToCustomer { set { _link.Enabled = value; } }
        public bool AllowDuplicate { set { _duplicate.Enabled = value; } }
    }
}
