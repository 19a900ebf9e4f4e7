/*
 * The purchase order search form exposes its criteria control and order grid and raises
 * ReceiveItem and BillOrder events. It takes write-only flags that enable the edit, delete,
 * receive and bill actions.
 */
using System;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Plugins.ControlProvider;
using Qualetec.Windows.Plugins.Interfaces;

namespace Qualetec.Windows.View.PurchaseOrder {
  public interface IFindPurchaseOrderView : ISearchView, IFormHandler, ICustomPropertyHandler, ICustomActionHandler {
    event EventHandler ReceiveItem;
    event EventHandler BillOrder;

    bool AllowEdit { set; }
    bool AllowDelete { set; }
    bool AllowReceiveItem { set; }
    bool AllowBillOrder { set; }

    IFindPurchaseOrderControl FindPuchaseOrderControl { get; }
    IOrderGrid OrderGrid { get; }
  }
}
