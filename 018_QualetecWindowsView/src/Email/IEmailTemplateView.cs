/*
 * Describes a mode-aware email template form that takes part in data binding and raises ListField.
 */
namespace Qualetec.Windows.View.Email
{
    using Qualetec.Windows.Controls.Button;
    using Qualetec.Windows.Interfaces;
    using Qualetec.Windows.Plugins.ControlProvider;
    using Qualetec.Windows.Plugins.Interfaces;
    using System;

    public interface IEmailTemplateView : IModeView, IView, IFormHandler, ISuspendEvents, ICustomPropertyHandler, ICustomActionHandler, IControlDataBinding
    {
        event EventHandler ListField;

    }
}
