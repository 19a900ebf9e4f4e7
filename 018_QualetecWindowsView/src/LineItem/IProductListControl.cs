/*
 * Pairs a product find control with its product grid.
 */
using Qualetec.Windows.View.Product;


namespace Qualetec.Windows.View.LineItem
{
    public interface IProductListControl
    {
        IFindProductControl FindControl { get; }
        IProductGrid ProductGrid { get; }
    }
}
