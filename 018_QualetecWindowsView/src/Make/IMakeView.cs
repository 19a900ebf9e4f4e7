/*
 * Mode-based vehicle make form with data binding, exposing its make control through VehicleMake.
 */
using Qualetec.Windows.Plugins.ControlProvider;
using Qualetec.Windows.Plugins.Interfaces;
using Qualetec.Windows.Interfaces;


namespace Qualetec.Windows.View.Make
{
    public interface IMakeView : IModeView, IFormHandler, ISuspendEvents, ICustomPropertyHandler, ICustomActionHandler, IControlDataBinding
    {
        IVehicleMakeControl VehicleMake { get; }
    }
}
