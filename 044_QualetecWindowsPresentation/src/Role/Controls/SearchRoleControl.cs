/*
 * The role list's search button.
 */
using System;
using System.Windows.Forms;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.Role;

namespace Qualetec.Windows.Presentation.Role.Controls
{
    /// <summary>
    /// Holds only a Refresh button, which raises Search with this control as sender. The height is
    /// set to 40 after the field is added.
    /// </summary>
    public class SearchRoleControl : FieldControl, ISearchRoleControl
    {
        public SearchRoleControl()
        {
            var search = Field("", new Button { Text = "&Refresh" });
            search.Click += (s, e) => { if (Search != null) Search(this, e); };
            Height = 40;
        }

        public event EventHandler Search;
    }
}
