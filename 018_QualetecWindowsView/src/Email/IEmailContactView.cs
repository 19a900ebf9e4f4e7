/*
 * Describes a contact picker for email, built from a search box, a contact grid and a control
 * holding the chosen To and Cc addresses.
 */
namespace Qualetec.Windows.View.Email
{
    using Qualetec.Windows.Interfaces;
    using Qualetec.Windows.Plugins.ControlProvider;
    using Qualetec.Windows.Plugins.Interfaces;

    public interface IEmailContactView : IModeView, IView, IFormHandler, ISuspendEvents, ICustomPropertyHandler, ICustomActionHandler
    {
        IEmailContactSearch Search { get; }

        IEmailContactGrid Contacts { get; }

        IEmailSelectedContactControl SelectedContact { get; }
    }
}
