/*
 * Declares the contact picker form, a mode view holding the search box and the contact grid;
 * unlike the SMS and template forms it lacks the data binding contract.
 */
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Plugins.Interfaces;
using Qualetec.Windows.Plugins.ControlProvider;

namespace Qualetec.Windows.View.SMS
{
    public interface ISmsContactView : IModeView, 
                                        IView,
                                        IFormHandler, 
                                        ISuspendEvents, 
                                        ICustomPropertyHandler,
                                        ICustomActionHandler
    {
        ISmsContactSearch Search { get; }

        ISmsContactGrid Contacts { get; }
    }
}
