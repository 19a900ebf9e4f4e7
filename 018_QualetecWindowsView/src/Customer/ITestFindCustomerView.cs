/*
 * Describes a search view that takes an object for scripting and a controller used to open
 * customers for editing.
 */
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Plugins.ControlProvider;
using Qualetec.Windows.Plugins.Interfaces;

namespace Qualetec.Windows.View.Customer
{
    public interface ITestFindCustomerView : ISearchView, IView, IFormHandler, ISuspendEvents, ICustomPropertyHandler, ICustomActionHandler
    {
        object ObjectForScripting { set; }

        IFindCustomerController Controller { set; }
    }
}
