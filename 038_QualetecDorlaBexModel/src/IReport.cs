/*
 * Declares a report by an int ReportTypeId and a name.
 */
namespace Qualetec.DorlaBex.Model
{
    public interface IReport : IDomainObject
    {
        int ReportTypeId { get; set; }
        string ReportName { get; set; }
    }
}
