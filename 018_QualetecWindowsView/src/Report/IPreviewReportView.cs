/*
 * Extends the report view with a titled preview around a ReportViewer LocalReport, a bindable list
 * of templates, a nullable selected template id and an event for template selection changes.
 */
using System;
using System.Collections.Generic;
using Microsoft.Reporting.WinForms;
using Qualetec.DorlaBex.Service.Common.DTO;

namespace Qualetec.Windows.View.Report
{
    public interface IPreviewReportView : IReportView
    {
        event EventHandler ReportTemplateSelectionChanged;

        string Title { get; set; }

        LocalReport Report { get; }

        Nullable<Guid> SelectedReportTemplateId { get; set; }

        void BindReportTemplate(IList<ReportTemplate> reports);

        void RefreshReport();
    }
}
