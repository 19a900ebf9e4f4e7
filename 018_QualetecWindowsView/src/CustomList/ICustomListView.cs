/*
 * Describes a mode-aware custom list form that takes part in data binding and exposes its
 * composite list control.
 */
namespace Qualetec.Windows.View.CustomList
{
    using Qualetec.Windows.Controls.Button;
    using Qualetec.Windows.Interfaces;
    using Qualetec.Windows.Plugins.ControlProvider;
    using Qualetec.Windows.Plugins.Interfaces;

    public interface ICustomListView : IModeView, IView, IFormHandler, ISuspendEvents, ICustomPropertyHandler, ICustomActionHandler, IControlDataBinding
    {
        ICustomListControl CustomList { get; }
    }
}
