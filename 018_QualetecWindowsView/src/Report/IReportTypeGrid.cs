/*
 * Declares the grid of report type DTOs; Report is written fully qualified because inside this
 * namespace the bare name resolves to the namespace Report.
 */
using Qualetec.DorlaBex.Service.Common.DTO;
using System;
using System.ComponentModel;

namespace Qualetec.Windows.View.Report
{
    public interface IReportTypeGrid : IGridControl<Qualetec.DorlaBex.Service.Common.DTO.Report>, ISynchronizeInvoke
    {
        event EventHandler ReportTypeSelectionChanged;

        Qualetec.DorlaBex.Service.Common.DTO.Report SelectedReportType { get; }
    }
}
