/*
 * Mode-based vehicle model form with data binding, exposing its model control through
 * VehicleModel.
 */
using Qualetec.Windows.Plugins.ControlProvider;
using Qualetec.Windows.Plugins.Interfaces;
using Qualetec.Windows.Interfaces;


namespace Qualetec.Windows.View.Model
{
    public interface IModelView : IModeView, IFormHandler, ISuspendEvents, ICustomPropertyHandler, ICustomActionHandler, IControlDataBinding
    {
        IVehicleModelControl VehicleModel { get; }
    }
}
