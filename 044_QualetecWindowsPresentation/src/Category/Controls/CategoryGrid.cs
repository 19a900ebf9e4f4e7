/*
 * The product category list.
 */
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.Category;

namespace Qualetec.Windows.Presentation.Category.Controls
{
    public class CategoryGrid : GridControl<ItemCategory>, ICategoryGrid
    {
        /// <summary>
        /// Gives the default (null) when no row is current or the position has run past the rows,
        /// as GridControl.Selected does.
        /// </summary>
        public ItemCategory SelectedItemCategory { get { return Selected; } }
    }
}
