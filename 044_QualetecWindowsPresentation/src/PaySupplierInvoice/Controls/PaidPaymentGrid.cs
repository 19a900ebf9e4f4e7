/*
 * The supplier payments list.
 */
using System;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.SupplierPayment;

namespace Qualetec.Windows.Presentation.PaySupplierInvoice.Controls
{
    /// <summary>
    /// A result grid of PaymentSummary rows from GridControl, with the grid's selection changes
    /// passed on.
    /// </summary>
    public class PaidPaymentGrid : GridControl<PaymentSummary>, IPaidPaymentGrid
    {
        public PaidPaymentGrid()
        {
            // Raises SelectionChanged with this control, not the inner grid, as the sender.
            GridResult.SelectionChanged += (s, e) => { if (SelectionChanged != null) SelectionChanged(this, e); };
        }

        public event EventHandler SelectionChanged;

        /// <summary>
        /// Returns the base grid's Selected row.
        /// </summary>
        public PaymentSummary SelectedPayment { get { return Selected; } }
    }
}
