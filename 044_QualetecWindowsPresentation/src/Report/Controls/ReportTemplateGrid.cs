/*
 * The report templates of the selected report type, with a set-as-default button.
 */
using System;
using System.Windows.Forms;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.Report;

namespace Qualetec.Windows.Presentation.Report.Controls
{
    /// <summary>
    /// Lists report templates and re-raises the inner button's click and the grid's selection
    /// change as its own events, with this control as sender. A presenter therefore hears them
    /// through IReportTemplateGrid without touching the inner controls.
    /// </summary>
    public class ReportTemplateGrid : GridControl<ReportTemplateSummary>, IReportTemplateGrid
    {
        private readonly Button _default = new Button { Text = "Set as &default", Dock = DockStyle.Bottom };

        public ReportTemplateGrid()
        {
            Controls.Add(_default);
            // Raised only when something listens; the sender is the grid, not the button.
            _default.Click += (s, e) => { if (SetAsDefaultReport != null) SetAsDefaultReport(this, e); };
            GridResult.SelectionChanged += (s, e) => { if (SelectionChanged != null) SelectionChanged(this, e); };
        }

        public event EventHandler SetAsDefaultReport;
        public event EventHandler SelectionChanged;

        public ReportTemplateSummary SelectedReportTemplate { get { return Selected; } }
        /// <summary>
        /// Write-only switch for the button's Enabled state; nothing here reads it back.
        /// </summary>
        public bool AllowSetAsDefaultReport { set { _default.Enabled = value; } }
    }
}
