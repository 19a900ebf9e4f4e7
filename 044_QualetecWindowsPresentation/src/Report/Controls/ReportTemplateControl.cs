/*
 * A report template's description, and whether to open the report designer after saving.
 */
using System.Windows.Forms;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.Report;

namespace Qualetec.Windows.Presentation.Report.Controls
{
    /// <summary>
    /// Edits a report template's description and holds whether the report designer should open
    /// after saving. Both fields are built by the FieldControl base in the order they are added,
    /// and the presenter reaches them through IReportTemplateControl.
    /// </summary>
    public class ReportTemplateControl : FieldControl, IReportTemplateControl
    {
        private readonly TextBox _description;
        private readonly CheckBox _launch;

        public ReportTemplateControl()
        {
            _description = TextField("Description");
            _launch = Check("Open in report designer");
        }

        public string ReportDesciption { get { return _description.Text; } set { _description.Text = value; } }
        /// <summary>
        /// There is no setter, so the tick can only come from the user; the presenter only reads
        /// the choice.
        /// </summary>
        public bool LaunchReportBuilder { get { return _launch.Checked; } }

        public void InitialFocus()
        {
            _description.Focus();
        }
    }
}
