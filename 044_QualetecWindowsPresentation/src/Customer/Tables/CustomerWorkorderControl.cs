using System;
using System.Collections.Generic;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Windows.Presentation.Common;

namespace Qualetec.Windows.Presentation.Customer.Tables
{
    /// <summary>
    /// The work orders of the customer of the form it sits on.
    /// </summary>
    public class CustomerWorkorderControl : RecordTabGrid<WorkOrderSummary>
    {
        protected override IEnumerable<WorkOrderSummary> FindRecords(Guid ownerId)
        {
            var response = Agent.AccountReceivableService.FindWorkOrderSummary(new FindWorkOrderSummaryRequest { CustomerId = ownerId });
            return Result(response, response.WorkOrders);
        }
    }
}
