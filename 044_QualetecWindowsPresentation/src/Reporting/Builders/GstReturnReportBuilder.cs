/*
 * The GST return report (ReportType.GstReturn): the return the GST screen found on the server.
 */
using Microsoft.Reporting.WinForms;
using Qualetec.Windows.Common.Events;

namespace Qualetec.Windows.Reporting
{
    public class GstReturnReportBuilder : ReportBuilder
    {
        protected override void BuildReport(ReportEventArgs reportEventArgs)
        {
            reportEventArgs.Report.DataSources.Add(new ReportDataSource("GstReturn", reportEventArgs.Data));
        }
    }
}
