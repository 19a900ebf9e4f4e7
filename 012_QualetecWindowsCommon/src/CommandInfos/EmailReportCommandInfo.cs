/*
 * A report command that also says whether e-mailing it is logged.
 */
namespace Qualetec.Windows.Common.CommandInfos
{
    public class EmailReportCommandInfo : ReportCommandInfo
    {
        public bool RecordLogOnEmail { get; set; }
    }
}
