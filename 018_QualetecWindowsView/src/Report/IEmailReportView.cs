/*
 * Joins the report and email view contracts, adding no members.
 */
using Qualetec.Windows.View.Email;

namespace Qualetec.Windows.View.Report
{
    public interface IEmailReportView : IReportView, IEmailView
    {
    }
}
