/*
 * The purchase order list of the manage screen.
 */
using System;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.PurchaseOrder;

namespace Qualetec.Windows.Presentation.PurchaseOrder.Controls
{
    public class OrderGrid : GridControl<PurchaseOrderSummary>, IOrderGrid
    {
        public OrderGrid()
        {
            // Relays selection changes with this grid as the sender instead of GridResult.
            GridResult.SelectionChanged += (s, e) => { if (SelectionChanged != null) SelectionChanged(this, e); };
        }

        public event EventHandler SelectionChanged;
        public event EventHandler ReceiveItem;
        public event EventHandler BillOrder;

        /// <summary>
        /// Returns Selected directly, which can be null when no row is selected.
        /// </summary>
        public PurchaseOrderSummary SelectedOrder { get { return Selected; } }
        public bool AllowReceiveItem { set { } }
        public bool AllowBillOrder { set { } }
    }
}
