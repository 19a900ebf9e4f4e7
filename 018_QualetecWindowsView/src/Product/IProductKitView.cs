/*
 * The kit product form exposes its detail control and kit item grid, plus a GridActionClick event
 * that uses the button click handler type.
 */
using Qualetec.Windows.Controls;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Plugins.ControlProvider;

namespace Qualetec.Windows.View.Product {
  public interface IProductKitView : IModeView, IFormHandler, ICustomPropertyHandler, ICustomActionHandler, IControlDataBinding {
    IProductKitControl ProductKitControl { get; }
    IKitsetGrid KitsetChild { get; }

    event Controls.Button.ButtonClickEventHandler GridActionClick;
  }
}
