/*
 * Add/edit custom list.
 */
using Qualetec.Windows.Common.Attributes;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.Presentation.CustomList.Controls;
using Qualetec.Windows.View.CustomList;

namespace Qualetec.Windows.Presentation.CustomList.Forms
{
    /// <summary>
    /// The settings name CustomListFormBuilder as this form's builder; "Custom List" is the title.
    /// </summary>
    [AutoFormSettings(Title = "Custom List", FormBuilder = typeof(CustomListFormBuilder))]
    public class CustomListForm : ModeForm, ICustomListView
    {
        private readonly CustomListControl _customList;

        public CustomListForm()
        {
            // The form starts at 760 by 480, which leaves room beside the 220 pixel type grid for
            // the entries and detail.
            _customList = Part("Custom list", new CustomListControl());
            ClientSize = new System.Drawing.Size(760, 480);
        }

        public ICustomListControl CustomList { get { return _customList; } }
    }
}
