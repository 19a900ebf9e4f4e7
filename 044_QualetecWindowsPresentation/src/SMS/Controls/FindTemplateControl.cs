/*
 * The SMS template search criteria; Search is raised by its button.
 */
using System;
using System.Windows.Forms;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.SMS;

namespace Qualetec.Windows.Presentation.SMS.Controls
{
    /// <summary>
    /// SMS template search criteria: a name box and a Search button that raises Search with this
    /// control as sender. The presenter reads the typed name from TemplateName.
    /// </summary>
    public class FindTemplateControl : FieldControl, IFindTemplateControl
    {
        private readonly TextBox _name;

        public FindTemplateControl()
        {
            _name = TextField("Template");
            var search = Field("", new Button { Text = "&Search" });
            search.Click += (s, e) => { if (Search != null) Search(this, e); };
            Height = 70;
        }

        public event EventHandler Search;
        public event EventHandler Clear;

        public string TemplateName { get { return _name.Text; } set { _name.Text = value; } }
    }
}
