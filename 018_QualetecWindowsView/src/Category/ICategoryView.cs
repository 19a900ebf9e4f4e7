/*
 * Describes a mode-aware category form that takes part in data binding and custom actions and
 * exposes its category editor.
 */
namespace Qualetec.Windows.View.Category
{
    using Qualetec.Windows.Controls.Button;
    using Qualetec.Windows.Interfaces;
    using Qualetec.Windows.Plugins.ControlProvider;
    using Qualetec.Windows.Plugins.Interfaces;

    public interface ICategoryView : IModeView, IView, IFormHandler, ISuspendEvents, ICustomPropertyHandler, ICustomActionHandler, IControlDataBinding
    {
        ICategoryControl Category { get; }
    }
}
