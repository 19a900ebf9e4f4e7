/*
 * The purchase order form raises ReceiveItem and Bill events, exposes its editor control, and
 * takes write-only flags enabling receiving, billing and field changes.
 */
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Plugins.ControlProvider;

namespace Qualetec.Windows.View.PurchaseOrder {
  public interface IPurchaseOrderView : IModeView, IFormHandler, ICustomPropertyHandler, ICustomActionHandler, IControlDataBinding {
    event System.EventHandler ReceiveItem;
    event System.EventHandler Bill;

    IPurchaseOrderControl PurchaseOrder { get; }

    bool AllowReceiveItems { set; }
    bool AllowBill { set; }

    bool AllowModifyField { set; }
  }
}
