/*
 * The purchase order being received: its header (read only) and its line items with the received
 * quantity column.
 */
using System;
using System.Windows.Forms;
using Qualetec.Windows.Desktop.Controls.LineItem;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.LineItem;
using Qualetec.Windows.View.PurchaseOrder;

namespace Qualetec.Windows.Presentation.PurchaseOrder.Controls
{
    public class ReceiveItemControl : FieldControl, IReceiveItemControl
    {
        private readonly TextBox _number;
        private readonly DateTimePicker _date;
        private readonly Label _subtotal, _tax, _total, _taxType;
        private readonly LineItemGrid _lineItems;

        /// <summary>
        /// The header cannot be edited: the order number is read-only and the date picker is
        /// disabled. Only the line items grid takes input.
        /// </summary>
        public ReceiveItemControl()
        {
            _number = TextField("Order no.");
            _number.ReadOnly = true;
            _date = Field("Date", new DateTimePicker { Enabled = false });
            _lineItems = Field("Line items", new LineItemGrid { Height = 260, IsCostLineItem = true });
            _subtotal = Field("Subtotal", new Label());
            _taxType = Field("Tax type", new Label());
            _tax = Field("Tax", new Label());
            _total = Field("Total", new Label());
        }

        /// <summary>
        /// Only the line items grid needs setting up; this control has no supplier or term lists.
        /// </summary>
        public void Setup()
        {
            _lineItems.Setup();
        }

        public string OrderNumber { get { return _number.Text; } set { _number.Text = value; } }
        public DateTime OrderDate { get { return _date.Value; } set { _date.Value = value; } }
        /// <summary>
        /// SupplierId and PaymentTermId have no field on screen. They hold caller-set values so
        /// that they can be read back.
        /// </summary>
        public Guid SupplierId { get; set; }
        public Guid PaymentTermId { get; set; }
        public ILineItemGrid LineItemsControl { get { return _lineItems; } }
        /// <summary>
        /// Totals are write-only and formatted with "N2", so 99 shows as "99.00" under an English
        /// culture.
        /// </summary>
        public decimal Subtotal { set { _subtotal.Text = value.ToString("N2"); } }
        public decimal TaxTotal { set { _tax.Text = value.ToString("N2"); } }
        public string TaxType { set { _taxType.Text = value; } }
        public decimal Total { set { _total.Text = value.ToString("N2"); } }
    }
}
