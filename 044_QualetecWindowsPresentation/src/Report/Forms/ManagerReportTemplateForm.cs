/*
 * The report types on the left, the selected type's templates on the right.
 */
using System.Windows.Forms;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.Presentation.Report.Controls;
using Qualetec.Windows.View.Report;

namespace Qualetec.Windows.Presentation.Report.Forms
{
    /// <summary>
    /// Screen for managing report templates: a fixed-width report-type grid beside the template
    /// grid. Both grids are exposed to the presenter through IManagerReportTemplateView as their
    /// grid interfaces.
    /// </summary>
    public class ManagerReportTemplateForm : SearchForm, IManagerReportTemplateView
    {
        private readonly ReportTypeGrid _types = new ReportTypeGrid { Dock = DockStyle.Left, Width = 240 };
        private readonly ReportTemplateGrid _templates = new ReportTemplateGrid();

        public ManagerReportTemplateForm()
        {
            // The template grid goes through Arrange with no search part.
            Arrange(null, _templates);
            // The type grid is added outside Arrange and docked to the left at 240 pixels wide.
            Controls.Add(_types);
        }

        public IReportTypeGrid ReportTypeGrid { get { return _types; } }
        public IReportTemplateGrid ReportTemplateGrid { get { return _templates; } }
    }
}
