/*
 * Extends the report view with a Windows Forms PrintDialog.
 */
using System.Windows.Forms;

namespace Qualetec.Windows.View.Report
{
    public interface IPrintReportView : IReportView
    {
        PrintDialog PrintDialog { get; }
    }
}
