/*
 * Add/edit invoice, with payment, credit-note and link-to-customer buttons beside the commit button.
 */
using System;
using System.Windows.Forms;
using Qualetec.Windows.Common.Attributes;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.Presentation.Invoice.Controls;
using Qualetec.Windows.View.Invoice;

namespace Qualetec.Windows.Presentation.Invoice.Forms
{
    /// <summary>
    /// This form serves both ordinary and cash-sale invoices; the protected constructor takes the
    /// control to host.
    /// </summary>
    [AutoFormSettings(Title = "Invoice", FormBuilder = typeof(InvoiceFormBuilder))]
    public class InvoiceForm : ModeForm, IInvoiceView
    {
        private readonly InvoiceControl _invoice;
        private readonly Button _receive, _issue, _credit, _link;

        public InvoiceForm() : this(new InvoiceControl())
        {
        }

        /// <summary>
        /// CashInvoiceForm passes a CashSalesInvoiceControl here, and the public constructor passes
        /// a plain InvoiceControl.
        /// </summary>
        protected InvoiceForm(InvoiceControl control)
        {
            _invoice = Part("Invoice", control);
            // With Dock Left the last button added ends up leftmost, so these read Receive
            // payment, Issue payment, Credit note, Link to customer from left to right.
            _link = Bar("&Link to customer", () => LinkToCustomer);
            _credit = Bar("&Credit note", () => CreateCreditNote);
            _issue = Bar("&Issue payment", () => IssuePayment);
            _receive = Bar("&Receive payment", () => ReceivePayment);
            ClientSize = new System.Drawing.Size(800, 680);
        }

        public event EventHandler CreateCreditNote;
        public event EventHandler ReceivePayment;
        public event EventHandler IssuePayment;
        public event EventHandler LinkToCustomer;

        public bool AllowReceivePayment { set { _receive.Enabled = value; } }
        public bool AllowIssuePayment { set { _issue.Enabled = value; } }
        public bool AllowCreateCreditNote { set { _credit.Enabled = value; } }
        public bool DisplayIssuePayment { set { _issue.Visible = value; } }
        public bool DisplayCreateCreditNote { set { _credit.Visible = value; } }
        public bool DisplayLinkToCustomer { set { _link.Visible = value; } }
        public IInvoiceControl InvoiceControl { get { return _invoice; } }
        /// <summary>
        /// Disabling the whole invoice control also disables every field and the line item grid
        /// inside it.
        /// </summary>
        public bool AllowModifyField { set { _invoice.Enabled = value; } }
        /// <summary>
        /// The template id is stored on the control as its DefaultReportId.
        /// </summary>
        public Guid? ReportTemplateId { set { _invoice.DefaultReportId = value; } }

        /// <summary>
        /// Customers and payment terms are loaded by Setup before the base preparation runs.
        /// </summary>
        public override void PrepareView()
        {
            _invoice.Setup();
            base.PrepareView();
        }

        /// <summary>
        /// The event is read through the delegate at click time, because the event fields are still
        /// null while the constructor builds the buttons; this picks up subscribers added later.
        /// </summary>
        private Button Bar(string text, Func<EventHandler> handler)
        {
            var button = new Button { Text = text, AutoSize = true, Dock = DockStyle.Left };
            button.Click += (s, e) => { var h = handler(); if (h != null) h(this, e); };
            ButtonContainer.Controls.Add(button);
            return button;
        }
    }
}
