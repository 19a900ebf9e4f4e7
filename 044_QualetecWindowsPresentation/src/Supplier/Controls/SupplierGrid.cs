/*
 * The supplier list of the find screen, with the outstanding total underneath.
 */
using System;
using System.Windows.Forms;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.Supplier;

namespace Qualetec.Windows.Presentation.Supplier.Controls
{
    /// <summary>
    /// Supplier results grid with a right-aligned total label docked under it. The label stays
    /// hidden until DisplayTotalOutstanding turns it on. SelectedSupplier is the base grid's
    /// Selected row.
    /// </summary>
    public class SupplierGrid : GridControl<SupplierSummary>, ISupplierGrid
    {
        /// <summary>
        /// Hidden at first, so TotalOutstandingBalance can set the text before the label is shown.
        /// </summary>
        private readonly Label _total = new Label { Dock = DockStyle.Bottom, TextAlign = System.Drawing.ContentAlignment.MiddleRight, Visible = false };

        public SupplierGrid()
        {
            Controls.Add(_total);
        }

        public event EventHandler NewOrder;
        public event EventHandler NewSupplierInvoice;
        public event EventHandler NewCreditInvoice;
        public event EventHandler PayPurchaseInvoice;

        public SupplierSummary SelectedSupplier { get { return Selected; } }
        /// <summary>
        /// Formatted as N2 in the current culture, so 1234.5 becomes "Total outstanding: 1,234.50"
        /// where a comma is the group separator.
        /// </summary>
        public decimal TotalOutstandingBalance { set { _total.Text = "Total outstanding: " + value.ToString("N2"); } }
        public bool AllowNewOrder { set { } }
        public bool AllowNewSupplierInvoice { set { } }
        public bool AllowPayPurchaseInvoice { set { } }
        public bool DisplayTotalOutstanding { set { _total.Visible = value; } }
    }
}
