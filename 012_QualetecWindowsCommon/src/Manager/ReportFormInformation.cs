using Qualetec.Windows.Manager;

namespace Qualetec.Windows.Common.Manager
{
    /// <summary>
    /// The form information of a report screen: what is done with the report.
    /// </summary>
    public class ReportFormInformation : FormInformation
    {
        public TordeMex.ReportAction ReportAction { get; set; }
    }
}
