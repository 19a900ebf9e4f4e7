using System;
using System.Collections.Generic;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Windows.Presentation.Common;

namespace Qualetec.Windows.Presentation.Vehicle.Controls
{
    /// <summary>
    /// The service history of the vehicle of the form it sits on: the invoices raised for it.
    /// </summary>
    public class ServicheHistoryControl : RecordTabGrid<InvoiceSummary>
    {
        protected override IEnumerable<InvoiceSummary> FindRecords(Guid ownerId)
        {
            var response = Agent.AccountReceivableService.FindInvoiceSummary(new FindInvoiceSummaryRequest { VehicleId = ownerId });
            return Result(response, response.Invoices);
        }
    }
}
