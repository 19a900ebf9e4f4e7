/*
 * Add/edit work order, with buttons to convert it to an invoice, raise a purchase order and send
 * it by e-mail or SMS.
 */
using System;
using System.Windows.Forms;
using Qualetec.Windows.Common.Attributes;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.Presentation.WorkOrder.Controls;
using Qualetec.Windows.View.WorkOrder;

namespace Qualetec.Windows.Presentation.WorkOrder.Forms
{
    /// <summary>
    /// The attribute names WorkOrderFormBuilder as the builder for this form.
    /// </summary>
    [AutoFormSettings(Title = "Work Order", FormBuilder = typeof(WorkOrderFormBuilder))]
    public class WorkOrderForm : ModeForm, IWorkOrderView
    {
        private readonly WorkOrderControl _workOrder;
        private readonly Button _convert, _purchaseOrder, _email, _sms;

        public WorkOrderForm()
        {
            // The whole work order control is the form's one part.
            _workOrder = Part("Work order", new WorkOrderControl());
            // Each Bar button docks Left, and WinForms places the control added last furthest
            // left. So SMS, added first, ends rightmost, and the bar reads Convert to invoice,
            // Purchase order, Email, SMS.
            _sms = Bar("S&MS", () => SendAsSMS);
            _email = Bar("&Email", () => SendAsEmail);
            _purchaseOrder = Bar("&Purchase order", () => CreatePurchaseOrder);
            _convert = Bar("Convert to &invoice", () => ConvertToInvoice);
            // The client area is fixed at 800 by 680 pixels to fit both grids.
            ClientSize = new System.Drawing.Size(800, 680);
        }

        public event EventHandler ConvertToInvoice;
        public event EventHandler CreatePurchaseOrder;
        public event EventHandler SendAsEmail;
        public event EventHandler SendAsSMS;

        public bool AllowConvertToInvoice { set { _convert.Enabled = value; } }
        public bool AllowCreatePurchaseOrder { set { _purchaseOrder.Enabled = value; } }
        public IWorkOrderControl WorkOrderControl { get { return _workOrder; } }
        /// <summary>
        /// Disabling the control disables every field and both grids inside it at once.
        /// </summary>
        public bool AllowModifyField { set { _workOrder.Enabled = value; } }
        /// <summary>
        /// Email and SMS are always enabled or disabled together.
        /// </summary>
        public bool AllowSendWorkOrder { set { _email.Enabled = _sms.Enabled = value; } }

        /// <summary>
        /// Setup loads the customers and payment terms before the base preparation runs, so the
        /// lists are filled by the time the base class prepares the view.
        /// </summary>
        public override void PrepareView()
        {
            _workOrder.Setup();
            base.PrepareView();
        }

        private Button Bar(string text, Func<EventHandler> handler)
        {
            var button = new Button { Text = text, AutoSize = true, Dock = DockStyle.Left };
            // The handler function runs at each click, so subscribers added after construction are
            // raised. When it returns null, the click does nothing. The form, not the button, is
            // passed as the sender.
            button.Click += (s, e) => { var h = handler(); if (h != null) h(this, e); };
            // The button goes into the base form's button container.
            ButtonContainer.Controls.Add(button);
            return button;
        }
    }
}
