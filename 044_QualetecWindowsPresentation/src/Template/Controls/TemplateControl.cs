/*
 * A quote, work order or invoice template: number (none for invoices), description, memo, line
 * items and totals.
 */
using System.Windows.Forms;
using Qualetec.Windows.Controls.Button;
using Qualetec.Windows.Desktop.Controls.LineItem;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.LineItem;
using Qualetec.Windows.View.Template;

namespace Qualetec.Windows.Presentation.Template.Controls
{
    /// <summary>
    /// One editor serves quote, work order and invoice templates. Number, description and memo are
    /// text boxes read and written through the properties. LineItemsControl hands out the line item
    /// grid, and the subtotal, tax and total labels are set only as formatted amounts. Setup passes
    /// on to the grid's own Setup.
    /// </summary>
    public class TemplateControl : FieldControl, IQuoteTemplateControl, IWorkOrderTemplateControl, IInvoiceTemplateControl
    {
        private readonly TextBox _number, _description, _memo;
        private readonly LineItemGrid _lineItems;
        private readonly Label _subtotal, _tax, _total, _taxType;

        public TemplateControl()
        {
            _number = TextField("Number");
            _description = TextField("Description");
            _memo = TextField("Memo");
            _lineItems = Field("Line items", new LineItemGrid { Height = 240 });
            _subtotal = Field("Subtotal", new Label());
            _taxType = Field("Tax type", new Label());
            _tax = Field("Tax", new Label());
            _total = Field("Total", new Label());
            // Grid button clicks are re-raised with the grid's own sender and arguments, not with
            // this control as sender.
            _lineItems.ButtonClick += (s, t, e) => { if (GridActionClick != null) GridActionClick(s, t, e); };
        }

        public event ButtonClickEventHandler GridActionClick;

        /// <summary>
        /// QuoteNumber and WorkOrderNumber both map to the same text box, so the one control can
        /// serve either interface.
        /// </summary>
        public string QuoteNumber { get { return _number.Text; } set { _number.Text = value; } }
        public string WorkOrderNumber { get { return _number.Text; } set { _number.Text = value; } }
        public string Description { get { return _description.Text; } set { _description.Text = value; } }
        public string Memo { get { return _memo.Text; } set { _memo.Text = value; } }
        public ILineItemGrid LineItemsControl { get { return _lineItems; } }
        /// <summary>
        /// N2 formats with group separators and two decimals in the current culture, so 1234.5
        /// shows as 1,234.50 under an English culture.
        /// </summary>
        public decimal Subtotal { set { _subtotal.Text = value.ToString("N2"); } }
        public decimal TaxTotal { set { _tax.Text = value.ToString("N2"); } }
        public decimal Total { set { _total.Text = value.ToString("N2"); } }
        public string TaxType { set { _taxType.Text = value; } }

        /// <summary>
        /// This only enables or disables the number box; the box stays visible either way.
        /// </summary>
        public bool DisplayNumber { set { _number.Enabled = value; } }

        public void Setup()
        {
            _lineItems.Setup();
        }
    }
}
