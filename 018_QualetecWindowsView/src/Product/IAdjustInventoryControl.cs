/*
 * An inventory adjustment control exposing its grid and a read-only remark.
 */
namespace Qualetec.Windows.View.Product {
  public interface IAdjustInventoryControl {
    IInventoryGrid InventoryGrid { get; }
    string Remark { get; }
  }
}
