/*
 * The product form combines mode, form, custom handler and binding contracts and exposes its
 * detail control.
 */
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Plugins.ControlProvider;

namespace Qualetec.Windows.View.Product {
  public interface IProductView : IModeView, IFormHandler, ICustomPropertyHandler, ICustomActionHandler, IControlDataBinding {
    IProductControl ProductControl { get; }
  }
}
