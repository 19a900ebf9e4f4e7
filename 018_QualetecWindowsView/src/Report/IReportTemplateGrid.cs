/*
 * Declares the grid of ReportTemplateSummary rows with a selection event, a set-as-default event
 * and a setter-only switch for that action.
 */
using System;
using System.ComponentModel;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows.Interfaces;

namespace Qualetec.Windows.View.Report
{
    public interface IReportTemplateGrid : IGridControl<ReportTemplateSummary>, ISynchronizeInvoke
    { 
        event EventHandler SetAsDefaultReport;

        event EventHandler SelectionChanged;

        ReportTemplateSummary SelectedReportTemplate { get; }

        bool AllowSetAsDefaultReport { set; }
    }
}
