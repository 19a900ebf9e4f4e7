/*
 * The user list's search button.
 */
using System;
using System.Windows.Forms;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.User;

namespace Qualetec.Windows.Presentation.User.Controls
{
    /// <summary>
    /// A single Refresh button that raises Search with this control as sender when clicked, and
    /// only when a handler is attached; it has no criteria fields.
    /// </summary>
    public class SearchUserControl : FieldControl, ISearchUserControl
    {
        public SearchUserControl()
        {
            var search = Field("", new Button { Text = "&Refresh" });
            search.Click += (s, e) => { if (Search != null) Search(this, e); };
            Height = 40;
        }

        public event EventHandler Search;
    }
}
