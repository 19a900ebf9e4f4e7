using System;
using System.Collections.Generic;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Windows.Presentation.Common;

namespace Qualetec.Windows.Presentation.Vehicle.Controls
{
    /// <summary>
    /// The vehicles of the customer of the form it sits on.
    /// </summary>
    public class VehicleCustomerGrid : RecordTabGrid<VehicleSummary>
    {
        protected override IEnumerable<VehicleSummary> FindRecords(Guid ownerId)
        {
            var response = Agent.AccountReceivableService.FindVehicleSummary(new FindVehicleSummaryRequest { CustomerId = ownerId });
            return Result(response, response.Vehicles);
        }
    }
}
