/*
 * Add/edit report template.
 */
using Qualetec.Windows.Common.Attributes;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.Presentation.Report.Controls;
using Qualetec.Windows.View.Report;

namespace Qualetec.Windows.Presentation.Report.Forms
{
    /// <summary>
    /// Add/edit screen for a report template: a single ReportTemplateControl part, exposed to the
    /// presenter as IReportTemplateControl. The attribute gives the title and names
    /// ReportTemplateFormBuilder, which chooses between this form and the manage form.
    /// </summary>
    [AutoFormSettings(Title = "Report Template", FormBuilder = typeof(ReportTemplateFormBuilder))]
    public class ReportTemplateForm : ModeForm, IReportTemplateView
    {
        private readonly ReportTemplateControl _reportTemplateControl;

        public ReportTemplateForm()
        {
            _reportTemplateControl = Part("Report template", new ReportTemplateControl());
        }

        public IReportTemplateControl ReportTemplateControl { get { return _reportTemplateControl; } }
    }
}
