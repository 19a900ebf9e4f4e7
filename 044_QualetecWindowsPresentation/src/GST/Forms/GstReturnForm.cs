/*
 * The GST return: the query and a button that asks the presenter to run the report.
 */
using System.Windows.Forms;
using Qualetec.Windows.Controls.Button;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.Presentation.GST.Controls;
using Qualetec.Windows.View.GST;

namespace Qualetec.Windows.Presentation.GST.Forms
{
    /// <summary>
    /// The query fills the form, and a Print button docked under it raises the base Print button
    /// click. Running the report is left to the presenter that handles it.
    /// </summary>
    public class GstReturnForm : SearchForm, IManageGSTReturnView
    {
        private readonly GstReturnQueryControl _query = new GstReturnQueryControl { Dock = DockStyle.Fill };

        public GstReturnForm()
        {
            // The query is added first, so the Print button, added later, docks to the bottom
            // before the query fills the rest.
            Controls.Add(_query);
            var print = new Button { Text = "&Print", Dock = DockStyle.Bottom };
            print.Click += (s, e) => RaiseButtonClick(ButtonType.Print);
            Controls.Add(print);
            ClientSize = new System.Drawing.Size(420, 240);
        }

        public IGstReturnQueryControl GstReturnQueryControl { get { return _query; } }
    }
}
