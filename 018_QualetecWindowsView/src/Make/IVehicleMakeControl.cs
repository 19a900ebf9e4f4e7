/*
 * Data-bound control holding a single vehicle make string.
 */
using Qualetec.Windows.Interfaces;


namespace Qualetec.Windows.View.Make
{
    public interface IVehicleMakeControl : IControlDataBinding
    {
        string Make { get; set; }
    }
}
