/*
 * Add/edit supplier invoice, with void, pay, credit-note and receive-payment buttons beside the
 * commit button.
 */
using System;
using System.Windows.Forms;
using Qualetec.Windows.Common.Attributes;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.Presentation.SupplierInvoice.Controls;
using Qualetec.Windows.View.SupplierInvoice;

namespace Qualetec.Windows.Presentation.SupplierInvoice.Forms
{
    /// <summary>
    /// Add/edit supplier invoice form with one page for the invoice control. Bar adds Void, Pay,
    /// Credit note and Receive payment buttons to the inherited ButtonContainer. Allow setters
    /// enable these buttons and Display setters show or hide them. PrepareView runs the invoice
    /// control's Setup before the base preparation.
    /// </summary>
    [AutoFormSettings(Title = "Supplier Invoice", FormBuilder = typeof(SupplierInvoiceFormBuilder))]
    public class SupplierInvoiceForm : ModeForm, ISupplierInvoiceView
    {
        private readonly SupplierInvoiceControl _invoice;
        private readonly Button _void, _pay, _credit, _receive;

        public SupplierInvoiceForm()
        {
            _invoice = Part("Supplier invoice", new SupplierInvoiceControl());
            // Added in reverse order because WinForms docks the last-added control outermost. From
            // the left they read Void, Pay, Credit note, Receive payment.
            _receive = Bar("&Receive payment", () => ReceivePayment);
            _credit = Bar("&Credit note", () => CreateCredit);
            _pay = Bar("&Pay", () => Pay);
            _void = Bar("&Void", () => Void);
            // Fixes the client area at 760 by 620 pixels to give the line-item grid room.
            ClientSize = new System.Drawing.Size(760, 620);
        }

        public event EventHandler Void;
        public event EventHandler Pay;
        public event EventHandler CreateCredit;
        public event EventHandler ReceivePayment;

        public ISupplierInvoiceControl SupplierInvoice { get { return _invoice; } }
        public bool AllowCreateCreditNote { set { _credit.Enabled = value; } }
        public bool AllowPayPurchaseInvoice { set { _pay.Enabled = value; } }
        public bool AllowReceivePayment { set { _receive.Enabled = value; } }
        public bool DisplayCreateCreditNote { set { _credit.Visible = value; } }
        public bool DisplayReceivePayment { set { _receive.Visible = value; } }
        /// <summary>
        /// Disabling the whole invoice control disables every field and the line-item grid inside
        /// it.
        /// </summary>
        public bool AllowModifyField { set { _invoice.Enabled = value; } }

        public override void PrepareView()
        {
            // Setup fills the supplier and term lists and sets the status to Open before the base
            // preparation runs.
            _invoice.Setup();
            base.PrepareView();
        }

        /// <summary>
        /// Builds one auto-sized, left-docked button. The handler function is called on each click
        /// to fetch the event's current delegate, which covers handlers subscribed after
        /// construction. The caller gets the button back so it can later enable or hide it.
        /// </summary>
        private Button Bar(string text, Func<EventHandler> handler)
        {
            var button = new Button { Text = text, AutoSize = true, Dock = DockStyle.Left };
            // The form is passed as sender, not the button, and a click with no subscribers does
            // nothing.
            button.Click += (s, e) => { var h = handler(); if (h != null) h(this, e); };
            ButtonContainer.Controls.Add(button);
            return button;
        }
    }
}
