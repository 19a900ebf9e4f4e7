/*
 * Contract for a control that exposes a settable product price book grid.
 */
namespace Qualetec.Plugins.Supplier.Contracts
{
    public interface IAssignCategoryControl
    {
        IProductPriceBookGrid PriceBookGrid { get; set; }
    }
}
