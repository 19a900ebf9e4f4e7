/*
 * Builder of the report screens: the preview form, the e-mail form, and the print dialog that
 * ReportManager shows instead of a form when the report is printed.
 */
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Forms;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Presentation.Report.Forms;

namespace Qualetec.Windows.Presentation.Report
{
    public class ReportFormBuilder : AutoFormBuilder
    {
        public ReportFormBuilder(IFormInformation formInfo) : base(formInfo)
        {
            PrintDialog = new QualetecPrintDialog();
        }

        public QualetecPrintDialog PrintDialog { get; private set; }

        protected override QualetecForm CreateForm()
        {
            var info = FormInformation as ReportFormInformation;
            Form = info != null && info.ReportAction == TordeMex.ReportAction.Email ? (QualetecForm)new EmailReportForm() : new ReportPreviewForm();
            return Form;
        }
    }
}
