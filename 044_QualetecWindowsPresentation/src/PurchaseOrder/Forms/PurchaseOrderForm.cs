/*
 * Add/edit purchase order, with buttons to receive its items and bill it.
 */
using System;
using System.Windows.Forms;
using Qualetec.Windows.Common.Attributes;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.Presentation.PurchaseOrder.Controls;
using Qualetec.Windows.View.PurchaseOrder;

namespace Qualetec.Windows.Presentation.PurchaseOrder.Forms
{
    /// <summary>
    /// The attribute ties this form to PurchaseOrderFormBuilder. That builder creates this form for
    /// adding and editing, and the find form for searching or picking.
    /// </summary>
    [AutoFormSettings(Title = "Purchase Order", FormBuilder = typeof(PurchaseOrderFormBuilder))]
    public class PurchaseOrderForm : ModeForm, IPurchaseOrderView
    {
        private readonly PurchaseOrderControl _order;
        private readonly Button _receive = new Button { Text = "&Receive items", AutoSize = true, Dock = DockStyle.Left };
        private readonly Button _bill = new Button { Text = "&Bill", AutoSize = true, Dock = DockStyle.Left };

        public PurchaseOrderForm()
        {
            _order = Part("Purchase order", new PurchaseOrderControl());
            // The order of adding matters for left docking, which lays out the last-added control
            // first. Here that puts Receive items to the left of Bill.
            ButtonContainer.Controls.Add(_bill);
            ButtonContainer.Controls.Add(_receive);
            // Clicks are raised again with the form as the sender, so handlers see the view rather
            // than the button. The null check skips the raise when no handler is attached.
            _receive.Click += (s, e) => { if (ReceiveItem != null) ReceiveItem(this, e); };
            _bill.Click += (s, e) => { if (Bill != null) Bill(this, e); };
            ClientSize = new System.Drawing.Size(760, 620);
        }

        public event EventHandler ReceiveItem;
        public event EventHandler Bill;

        public IPurchaseOrderControl PurchaseOrder { get { return _order; } }
        public bool AllowReceiveItems { set { _receive.Enabled = value; } }
        public bool AllowBill { set { _bill.Enabled = value; } }
        /// <summary>
        /// Disabling the whole order control locks every field inside it at once, because a
        /// disabled parent disables its children.
        /// </summary>
        public bool AllowModifyField { set { _order.Enabled = value; } }

        /// <summary>
        /// The order control's customers, terms and line item setup are loaded before the base
        /// preparation runs.
        /// </summary>
        public override void PrepareView()
        {
            _order.Setup();
            base.PrepareView();
        }
    }
}
