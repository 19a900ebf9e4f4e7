/*
 * The invoice list of the manage screen.
 */
using System;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.Invoice;

namespace Qualetec.Windows.Presentation.Invoice.Controls
{
    /// <summary>
    /// The list shows invoice summaries rather than full invoices.
    /// </summary>
    public class InvoiceGrid : GridControl<InvoiceSummary>, IInvoiceGrid
    {
        public InvoiceGrid()
        {
            // Forwards the inner GridResult's selection change with this grid as sender, so
            // listeners subscribe to the grid itself and never need to reach the inner result
            // control.
            GridResult.SelectionChanged += (s, e) => { if (SelectionChanged != null) SelectionChanged(this, e); };
        }

        public event EventHandler SelectionChanged;
        public event EventHandler ReceivePayment;
        public event EventHandler IssuePayment;
        public event EventHandler CreateCreditNote;
        public event EventHandler LinkToCustomer;
        public event EventHandler Duplicate;

        /// <summary>
        /// Returns the base Selected row under an invoice-specific name.
        /// </summary>
        public InvoiceSummary SelectedInvoice { get { return Selected; } }
        public bool AllowReceivePayment { set { } }
        public bool AllowIssuePayment { set { } }
        public bool AllowCreateCreditNote { set { } }
        public bool AllowLinkToCustomer { set { } }
        public bool AllowDuplicate { set { } }
    }
}
