/*
 * A paged purchase order grid with a selected order, selection, receive and bill events, and
 * write-only flags enabling receive and bill.
 */
using System;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows.Interfaces;

namespace Qualetec.Windows.View.PurchaseOrder {
  public interface IOrderGrid : IGridControl<PurchaseOrderSummary>, IControlDataBinding, IPagedControl {
    event EventHandler SelectionChanged;
    event EventHandler ReceiveItem;
    event EventHandler BillOrder;

    PurchaseOrderSummary SelectedOrder { get; }

    bool AllowReceiveItem { set; }
    bool AllowBillOrder { set; }
  }
}
