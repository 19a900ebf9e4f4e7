using System;
using System.Collections.Generic;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Manager.Contracts;
using Qualetec.Windows.Presentation.Common;

namespace Qualetec.Windows.Presentation.Vehicle.Controls
{
    /// <summary>
    /// The vehicles of the customer of the form it sits on; Add adds a vehicle to the customer, Edit or a double click opens one.
    /// </summary>
    public class VehicleCustomerGrid : RecordTabGrid<VehicleSummary>
    {
        public VehicleCustomerGrid()
        {
            OpensRecords<IVehicleManager>(() => new VehicleCommandInfo { OwnerId = OwnerId }, vehicle => new VehicleCommandInfo { UniqueId = vehicle.Id });
        }

        protected override IEnumerable<VehicleSummary> FindRecords(Guid ownerId)
        {
            var response = Agent.AccountReceivableService.FindVehicleSummary(new FindVehicleSummaryRequest { CustomerId = ownerId });
            return Result(response, response.Vehicles);
        }
    }
}
