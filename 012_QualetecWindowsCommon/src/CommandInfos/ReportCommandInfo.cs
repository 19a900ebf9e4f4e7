/*
 * Carries a report command's event arguments, what is done with the report, the form handler, the
 * auditable type and whether printing is logged; EmailReportCommandInfo extends it for e-mail.
 */
using Qualetec.Windows.Common.Events;
using Qualetec.Windows.Plugins.ControlProvider;
using Qualetec.Windows.CommandInfos;

namespace Qualetec.Windows.Common.CommandInfos
{
    public class ReportCommandInfo : CommandInfo
    {
        public ReportEventArgs ReportEventArgs { get; set; }
        public TordeMex.ReportAction ReportAction { get; set; }
        public IFormHandler FormHandler { get; set; }
        public TordeMex.AuditableType AuditableType { get; set; }
        public bool RecordLogOnPrint { get; set; }
    }
}
