/*
 * The report types.
 */
using System;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.Report;

namespace Qualetec.Windows.Presentation.Report.Controls
{
    /// <summary>
    /// Lists report types and re-raises the inner grid's selection change as
    /// ReportTypeSelectionChanged, with this control as sender.
    /// </summary>
    public class ReportTypeGrid : GridControl<DorlaBex.Service.Common.DTO.Report>, IReportTypeGrid
    {
        public ReportTypeGrid()
        {
            // Turns off the base grid's buttons, so this grid offers selection only.
            DisplayButtons = false;
            GridResult.SelectionChanged += (s, e) => { if (ReportTypeSelectionChanged != null) ReportTypeSelectionChanged(this, e); };
        }

        public event EventHandler ReportTypeSelectionChanged;

        public DorlaBex.Service.Common.DTO.Report SelectedReportType { get { return Selected; } }
    }
}
