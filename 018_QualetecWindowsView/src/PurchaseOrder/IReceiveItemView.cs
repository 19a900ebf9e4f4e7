/*
 * The receive-items form combines mode, form, custom handler and binding contracts and exposes its
 * receive control.
 */
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Plugins.ControlProvider;

namespace Qualetec.Windows.View.PurchaseOrder {
  public interface IReceiveItemView : IModeView, IFormHandler, ICustomPropertyHandler, ICustomActionHandler, IControlDataBinding {
    IReceiveItemControl ReceiveItem { get; }
  }
}
