/*
 * Find purchase orders; receive items against the selected one or bill it.
 */
using System;
using System.Windows.Forms;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.Presentation.PurchaseOrder.Controls;
using Qualetec.Windows.View.PurchaseOrder;

namespace Qualetec.Windows.Presentation.PurchaseOrder.Forms
{
    /// <summary>
    /// Search form for purchase orders. It holds no logic of its own: it only exposes its criteria
    /// control, result grid and the two action buttons through IFindPurchaseOrderView.
    /// </summary>
    public class FindPurchaseOrderForm : SearchForm, IFindPurchaseOrderView
    {
        private readonly FindPurchaseOrderControl _search = new FindPurchaseOrderControl();
        private readonly OrderGrid _grid = new OrderGrid();
        private readonly Button _receive, _bill;

        public FindPurchaseOrderForm()
        {
            Arrange(_search, _grid);
            // Each event is handed over as a lambda, so its handlers are read when the lambda
            // runs. Passing the event's value here would pass null, because nothing can have
            // subscribed while the constructor is still running.
            _receive = Action("&Receive items", () => ReceiveItem);
            _bill = Action("&Bill", () => BillOrder);
        }

        public event EventHandler ReceiveItem;
        public event EventHandler BillOrder;

        /// <summary>
        /// These Allow members are write-only switches. The edit and delete ones pass straight to
        /// the grid, and the action ones enable or disable the buttons.
        /// </summary>
        public bool AllowEdit { set { _grid.AllowEdit = value; } }
        public bool AllowDelete { set { _grid.AllowDelete = value; } }
        public bool AllowReceiveItem { set { _receive.Enabled = value; } }
        public bool AllowBillOrder { set { _bill.Enabled = value; } }
        public IFindPurchaseOrderControl FindPuchaseOrderControl { get { return _search; } }
        public IOrderGrid OrderGrid { get { return _grid; } }
    }
}
