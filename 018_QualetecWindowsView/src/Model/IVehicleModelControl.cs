/*
 * Holds a model string; unlike the make control, it does not extend IControlDataBinding.
 */
using Qualetec.Windows.Interfaces;


namespace Qualetec.Windows.View.Model
{
    public interface IVehicleModelControl
    {
        string Model { get; set; }
    }
}
