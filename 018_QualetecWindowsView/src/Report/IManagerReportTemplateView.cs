/*
 * Declares the report template manager as a search view holding two grids, one of report type DTOs
 * and one of template summaries, with no data binding contract of its own.
 */
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Plugins.Interfaces;
using Qualetec.Windows.Plugins.ControlProvider;

namespace Qualetec.Windows.View.Report
{
    public interface IManagerReportTemplateView : ISearchView,
                                                IView,
                                                IFormHandler,
                                                ISuspendEvents,
                                                ICustomPropertyHandler,
                                                ICustomActionHandler
    {
        IReportTypeGrid ReportTypeGrid { get; }

        IReportTemplateGrid ReportTemplateGrid { get; }
    }
}
