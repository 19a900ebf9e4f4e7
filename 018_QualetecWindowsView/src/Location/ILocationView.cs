/*
 * Mode-based location form with data binding, exposing its location name control through Location.
 */
using Qualetec.Windows.Plugins.ControlProvider;
using Qualetec.Windows.Plugins.Interfaces;
using Qualetec.Windows.Interfaces;


namespace Qualetec.Windows.View.Location
{
    public interface ILocationView : IModeView, IFormHandler, ISuspendEvents, ICustomPropertyHandler, ICustomActionHandler, IControlDataBinding
    {
        ILocationControl Location { get; }
    }
}
