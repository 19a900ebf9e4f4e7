/*
 * Find products and services.
 */
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.Presentation.Product.Controls;
using Qualetec.Windows.View.Product;

namespace Qualetec.Windows.Presentation.Product.Forms
{
    public class FindProductForm : SearchForm, IFindProductView
    {
        private readonly FindProductControl _search = new FindProductControl();
        private readonly ProductGrid _grid = new ProductGrid();

        public FindProductForm()
        {
            // The criteria control is arranged ahead of the result grid.
            Arrange(_search, _grid);
            // The Convert button goes through RaiseConvertProduct, which checks AllowConvert.
            // Clicking it does nothing while converting is not allowed.
            Action("C&onvert", () => (s, e) => _grid.RaiseConvertProduct());
        }

        public IFindProductControl FindProductControl { get { return _search; } }
        public IProductGrid ProductGrid { get { return _grid; } }
        /// <summary>
        /// AllowEdit and AllowDelete pass straight through to the grid.
        /// </summary>
        public bool AllowEdit { set { _grid.AllowEdit = value; } }
        public bool AllowDelete { set { _grid.AllowDelete = value; } }
    }
}
