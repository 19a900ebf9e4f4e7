/*
 * Declares the SMS template management screen as a search view combining the template name finder
 * with the template grid, without a data binding contract.
 */
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Plugins.Interfaces;
using Qualetec.Windows.Plugins.ControlProvider;

namespace Qualetec.Windows.View.SMS
{
    public interface IManageSmsView : ISearchView,
                                        IView,
                                        IFormHandler, 
                                        ISuspendEvents, 
                                        ICustomPropertyHandler,
                                        ICustomActionHandler
    {
        IFindTemplateControl FindTemplateControl { get; }

        ISmsTemplateGrid TemplateGrid { get; }
    }
}
