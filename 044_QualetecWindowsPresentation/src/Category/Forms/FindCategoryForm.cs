/*
 * Find product categories.
 */
using Qualetec.Windows.Presentation.Category.Controls;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.Category;

namespace Qualetec.Windows.Presentation.Category.Forms
{
    public class FindCategoryForm : SearchForm, IFindCategoryView
    {
        private readonly FindCategoryControl _search = new FindCategoryControl();
        private readonly CategoryGrid _grid = new CategoryGrid();

        public FindCategoryForm()
        {
            // Puts the criteria on top and the grid in the remaining space. FindCategoryControl is
            // not a DateSearchControl, so PrepareView calls no Setup for it.
            Arrange(_search, _grid);
        }

        /// <summary>
        /// All four settings are write-only and go straight to the grid. The Allow pair and the
        /// Display pair set different grid properties.
        /// </summary>
        public bool AllowEdit { set { _grid.AllowEdit = value; } }
        public bool AllowDelete { set { _grid.AllowDelete = value; } }
        public IFindCategoryControl FindCategoryControl { get { return _search; } }
        public ICategoryGrid CategoryGrid { get { return _grid; } }
        public bool DisplayEdit { set { _grid.DisplayEditButton = value; } }
        public bool DisplayDelete { set { _grid.DisplayDeleteButton = value; } }
    }
}
