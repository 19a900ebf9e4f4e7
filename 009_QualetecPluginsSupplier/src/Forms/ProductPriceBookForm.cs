/*
 * The price-book search screen: criteria above the price-book list.
 */
using Qualetec.Plugins.Supplier.Contracts;
using Qualetec.Plugins.Supplier.Controls;
using Qualetec.Windows.Presentation.Common;

namespace Qualetec.Plugins.Supplier.Forms
{
    /// <summary>
    /// Meets IProductPriceBookView by exposing its criteria control and its grid.
    /// </summary>
    public class ProductPriceBookForm : SearchForm, IProductPriceBookView
    {
        /// <summary>
        /// Both controls are created with the form; FindControl and ProductPriceBookGrid hand out
        /// these same instances through their interfaces.
        /// </summary>
        private readonly FindProductPriceBookControl _find = new FindProductPriceBookControl();
        private readonly ProductPriceBookGrid _grid = new ProductPriceBookGrid();

        public ProductPriceBookForm()
        {
            Text = "Product Price Book";
            Arrange(_find, _grid);
        }

        public IFindProductPriceBookControl FindControl { get { return _find; } }

        public IProductPriceBookGrid ProductPriceBookGrid { get { return _grid; } }
    }
}
