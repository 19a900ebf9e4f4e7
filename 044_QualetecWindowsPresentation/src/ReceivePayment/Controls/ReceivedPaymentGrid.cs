/*
 * The received payments list.
 */
using System;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.ReceivePayment;

namespace Qualetec.Windows.Presentation.ReceivePayment.Controls
{
    /// <summary>
    /// Received payment list for the find form.
    /// </summary>
    public class ReceivedPaymentGrid : GridControl<PaymentSummary>, IReceivedPaymentGrid
    {
        public ReceivedPaymentGrid()
        {
            // Selection changes are raised again with the grid as the sender, so handlers see the
            // grid rather than the inner view.
            GridResult.SelectionChanged += (s, e) => { if (SelectionChanged != null) SelectionChanged(this, e); };
        }

        public event EventHandler SelectionChanged;

        public PaymentSummary SelectedPayment { get { return Selected; } }
    }
}
