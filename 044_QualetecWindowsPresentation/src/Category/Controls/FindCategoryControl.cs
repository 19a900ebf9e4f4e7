/*
 * The category search criteria; Search is raised by its button.
 */
using System;
using System.Windows.Forms;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.Category;

namespace Qualetec.Windows.Presentation.Category.Controls
{
    public class FindCategoryControl : FieldControl, IFindCategoryControl
    {
        private readonly TextBox _name;

        public FindCategoryControl()
        {
            _name = TextField("Category");
            // The button sits in a row with an empty label. Field also ties its TextChanged to
            // Changed.
            var search = Field("", new Button { Text = "&Search" });
            // Search is raised directly, not through Raise, so the binding flag does not hold it
            // back.
            search.Click += (s, e) => { if (Search != null) Search(this, e); };
            // Fixed at 70 pixels. SearchForm.Arrange caps criteria at 270, so this height is kept.
            Height = 70;
        }

        public event EventHandler Search;
        public event EventHandler Clear;

        public string CategoryName { get { return _name.Text; } set { _name.Text = value; } }

        public void CategoryFocus()
        {
            _name.Focus();
        }
    }
}
