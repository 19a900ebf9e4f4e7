/*
 * The customer list of the find screen, with the outstanding total underneath.
 */
using System;
using System.Windows.Forms;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.Customer;

namespace Qualetec.Windows.Presentation.Customer.Controls
{
    /// <summary>
    /// The customer result grid. It carries presenter-set permissions and actions, plus a bottom
    /// label for the outstanding total.
    /// </summary>
    public class CustomerGrid : GridControl<CustomerSummary>, ICustomerGrid
    {
        /// <summary>
        /// Hidden until DisplayTotalOutStanding is set to true.
        /// </summary>
        private readonly Label _total = new Label { Dock = DockStyle.Bottom, TextAlign = System.Drawing.ContentAlignment.MiddleRight, Visible = false };

        public CustomerGrid()
        {
            Controls.Add(_total);
        }

        /// <summary>
        /// Declared for the presenter to subscribe to; nothing in this class raises them.
        /// </summary>
        public event EventHandler NewQuote;
        public event EventHandler NewInvoice;
        public event EventHandler NewWorkOrder;
        public event EventHandler NewCreditNote;
        public event EventHandler ReceivePayment;
        public event EventHandler MergeCustomer;

        public CustomerSummary SelectedCustomer { get { return Selected; } }
        /// <summary>
        /// The setter is public and the getter private, so the presenter can set the flag but only
        /// this class can read it.
        /// </summary>
        public bool AllowNewQuote { set; private get; }
        public bool AllowNewInvoice { set; private get; }
        public bool AllowNewWorkOrder { set; private get; }
        public bool AllowNewCreditNote { set; private get; }
        public bool AllowReceivePayment { set; private get; }
        public bool AllowMergeCustomer { set; private get; }
        /// <summary>
        /// Formatted with N2 in the current culture; for example, 1234.5 shows as "Total
        /// outstanding: 1,234.50" under en-US.
        /// </summary>
        public decimal TotalOutstandingBalance { set { _total.Text = "Total outstanding: " + value.ToString("N2"); } }
        public bool DisplayTotalOutStanding { set { _total.Visible = value; } }
    }
}
