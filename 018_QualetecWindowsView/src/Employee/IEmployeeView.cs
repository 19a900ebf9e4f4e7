/*
 * Employee screen contract joining mode, form, event-suspension, custom-handler and data-binding
 * interfaces.
 */
namespace Qualetec.Windows.View.Employee
{
    using Qualetec.Windows.Interfaces;
    using Qualetec.Windows.Plugins.ControlProvider;
    using Qualetec.Windows.Plugins.Interfaces;

    public interface IEmployeeView : IModeView, IView, IFormHandler, ISuspendEvents, ICustomPropertyHandler, ICustomActionHandler, IControlDataBinding
    {
        IEmployeeControl Employee { get; }

        /// <summary>
        /// Get-only, so callers can use this control but not replace it.
        /// </summary>
        IEmployeeAdditionalInfoControl AdditionalInfo { get; }

    }
}
