/*
 * Declares the template edit form, which adds only the ReportTemplateControl accessor to the same
 * seven contracts the quote form uses.
 */
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Plugins.Interfaces;
using Qualetec.Windows.Plugins.ControlProvider;

namespace Qualetec.Windows.View.Report
{
    public interface IReportTemplateView : IModeView, 
                                            IView, 
                                            IFormHandler, 
                                            ISuspendEvents, 
                                            ICustomPropertyHandler,
                                            ICustomActionHandler,
                                            IControlDataBinding
    {
        IReportTemplateControl ReportTemplateControl { get; }
    }
}
