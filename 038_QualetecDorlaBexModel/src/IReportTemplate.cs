/*
 * Declares a report template: an int ReportId, name, description, content bytes, and default and
 * system flags.
 */
namespace Qualetec.DorlaBex.Model
{
    public interface IReportTemplate : IDomainObject
    {
        int ReportId { get; set; }
        string ReportName { get; set; }
        string ReportDescription { get; set; }
        byte[] ReportContent { get; set; }
        bool IsDefaultReport { get; set; }
        bool IsSystem { get; set; }
    }
}
