/*
 * E-mail a report: the e-mail form, with the rendered report attached by the presenter.
 */
using Qualetec.Windows.Presentation.Email.Forms;
using Qualetec.Windows.View.Report;

namespace Qualetec.Windows.Presentation.Report.Forms
{
    public class EmailReportForm : EmailForm, IEmailReportView
    {
    }
}
