/*
 * The inventory adjustment form combines mode, form and custom handlers and exposes its adjustment
 * control.
 */
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Plugins.ControlProvider;

namespace Qualetec.Windows.View.Product {
  public interface IAdjustInventoryView : IModeView, IFormHandler, ICustomPropertyHandler, ICustomActionHandler {
    IAdjustInventoryControl AdjustmentInventory { get; }
  }
}
