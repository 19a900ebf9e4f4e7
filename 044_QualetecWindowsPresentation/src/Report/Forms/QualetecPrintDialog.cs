/*
 * The print "view" of a report: a print dialog with a document, which PrintReportPresenter fills
 * with the rendered pages and ReportManager shows.
 */
using System.Drawing.Printing;
using System.Windows.Forms;
using Qualetec.Windows.View.Report;

namespace Qualetec.Windows.Presentation.Report.Forms
{
    public class QualetecPrintDialog : IPrintReportView
    {
        public QualetecPrintDialog()
        {
            PrintDialog = new PrintDialog { Document = new PrintDocument(), UseEXDialog = true };
        }

        public PrintDialog PrintDialog { get; private set; }

        public void PrepareView()
        {
        }

        public void FinalizeView()
        {
        }
    }
}
