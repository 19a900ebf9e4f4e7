/*
 * Add/edit category.
 */
using Qualetec.Windows.Common.Attributes;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.Presentation.Category.Controls;
using Qualetec.Windows.View.Category;

namespace Qualetec.Windows.Presentation.Category.Forms
{
    /// <summary>
    /// The attribute names CategoryFormBuilder, which opens this form for add and edit, and
    /// FindCategoryForm for search or select.
    /// </summary>
    [AutoFormSettings(Title = "Category", FormBuilder = typeof(CategoryFormBuilder))]
    public class CategoryForm : ModeForm, ICategoryView
    {
        private readonly CategoryControl _category;

        public CategoryForm()
        {
            // Part puts the control on a tab captioned Category and subscribes to its Changed, so
            // any edit enables the commit button.
            _category = Part("Category", new CategoryControl());
        }

        public ICategoryControl Category { get { return _category; } }
    }
}
