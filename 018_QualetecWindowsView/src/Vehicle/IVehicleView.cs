/*
 * Defines a mode-aware, bindable vehicle screen that exposes its form and read-only make and model
 * names.
 */
using Qualetec.Windows.Interfaces;

namespace Qualetec.Windows.View.Vehicle
{
    public interface IVehicleView : IModeView, IControlDataBinding
    {
        IVehicleControl Vehicle { get; }

        string Make { get; }
        string Model { get; }
    }
}
