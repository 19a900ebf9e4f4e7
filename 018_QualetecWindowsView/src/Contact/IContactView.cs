/*
 * Describes a mode-aware contact form that takes part in data binding and exposes its contact
 * editor as a get-only property.
 */
namespace Qualetec.Windows.View.Contact
{
    using Qualetec.Windows.Controls.Button;
    using Qualetec.Windows.Interfaces;
    using Qualetec.Windows.Plugins.ControlProvider;
    using Qualetec.Windows.Plugins.Interfaces;

    public interface IContactView : IModeView, IView, IFormHandler, ISuspendEvents, ICustomPropertyHandler, ICustomActionHandler, IControlDataBinding
    {
        IContactControl Contact { get; }
    }
}
