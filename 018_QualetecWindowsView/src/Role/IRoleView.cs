/*
 * Declares the role edit form, which adds the Role detail control to the mode, form, suspend,
 * custom handler and data binding contracts the quote form also uses.
 */
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Plugins.Interfaces;
using Qualetec.Windows.Plugins.ControlProvider;

namespace Qualetec.Windows.View.Role
{
    public interface IRoleView : IModeView,
                                 IView, 
                                 IFormHandler,
                                 ISuspendEvents, 
                                 ICustomPropertyHandler,
                                 ICustomActionHandler,
                                 IControlDataBinding
    { 
        IDetailRoleControl Role { get; }
    }
}
