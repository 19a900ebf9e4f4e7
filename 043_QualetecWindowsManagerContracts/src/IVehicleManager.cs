using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows.Common.Commands;
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Interfaces;

namespace Qualetec.Windows.Manager.Contracts
{
    public interface IVehicleManager : IAutoManager, IWindowManager
    {
        /// <summary>
        /// Opens the select screen and returns the chosen vehicle, or null.
        /// </summary>
        VehicleSummary Select(SelectCommand<VehicleSummary> command);
    }
}
