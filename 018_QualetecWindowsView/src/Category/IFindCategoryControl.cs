/*
 * Describes a category search box that raises Search and Clear and can take focus.
 */
using System;

namespace Qualetec.Windows.View.Category
{
    public interface IFindCategoryControl
    {
        event EventHandler Search;
        event EventHandler Clear;

        string CategoryName { get; set; }

        void CategoryFocus();
    }
}
