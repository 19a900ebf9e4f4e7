/*
 * The template search criteria; Search and Clear are raised by their buttons.
 */
using System;
using System.Windows.Forms;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.Template;

namespace Qualetec.Windows.Presentation.Template.Controls
{
    /// <summary>
    /// Holds the template search criteria, a number and a description, which are read and written
    /// as plain text through the properties. The Search button raises Search with this control as
    /// sender, and only when a handler is attached. Clear is handed to the base's ClearButton as a
    /// lambda.
    /// </summary>
    public class FindTemplateControl : FieldControl, IFindTemplateControl
    {
        private readonly TextBox _number, _description;
        private readonly Button _search;

        public FindTemplateControl()
        {
            _number = TextField("Number");
            _description = TextField("Description");
            _search = Field("", new Button { Text = "&Search" });
            _search.Click += (s, e) => { if (Search != null) Search(this, e); };
            // The lambda reads Clear each time it is called, so it reaches handlers that subscribe
            // after construction. Clear itself is still null at this point.
            ClearButton(() => Clear);
            Height = 130;
        }

        public event EventHandler Search;
        public event EventHandler Clear;

        public string TemplateNumber { get { return _number.Text; } set { _number.Text = value; } }
        public string Description { get { return _description.Text; } set { _description.Text = value; } }
        public bool AllowSearch { set { _search.Enabled = value; } }
    }
}
