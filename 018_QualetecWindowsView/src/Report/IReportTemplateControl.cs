/*
 * Declares the template detail panel: a bound description field and a read-only
 * LaunchReportBuilder flag callers can query.
 */
using System.ComponentModel;
using Qualetec.Windows.Interfaces;

namespace Qualetec.Windows.View.Report
{
    public interface IReportTemplateControl : IControlDataBinding
    {
        [DataObjectField(false)]
        string ReportDesciption { get; set; }

        bool LaunchReportBuilder { get; }

        void InitialFocus();
    }
}
