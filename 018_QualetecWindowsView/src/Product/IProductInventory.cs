/*
 * A view part that exposes a product inventory control.
 */
namespace Qualetec.Windows.View.Product {
    public interface IProductInventory {
        IProductInventoryControl InventoryControl { get; }
    }
}
