/*
 * The description of a product category.
 */
using System.Windows.Forms;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.Category;

namespace Qualetec.Windows.Presentation.Category.Controls
{
    public class CategoryControl : FieldControl, ICategoryControl
    {
        private readonly TextBox _description;

        public CategoryControl()
        {
            // TextField adds the labelled row and ties its TextChanged to Changed, so typing here
            // can enable the form's commit button.
            _description = TextField("Description");
        }

        public string Description { get { return _description.Text; } set { _description.Text = value; } }

        public void InitialFocus()
        {
            // Lets the caller start the cursor in the only input.
            _description.Focus();
        }
    }
}
