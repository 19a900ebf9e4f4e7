using System;
using System.Collections.Generic;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Windows.Presentation.Common;

namespace Qualetec.Windows.Presentation.PurchaseOrder.Controls
{
    /// <summary>
    /// The purchase orders of the work order of the form it sits on.
    /// </summary>
    public class WorkOrderPurchaseOrderGrid : RecordTabGrid<PurchaseOrderSummary>
    {
        protected override IEnumerable<PurchaseOrderSummary> FindRecords(Guid ownerId)
        {
            var response = Agent.AccountPayableService.FindPurchaseOrderSummary(new FindPurchaseOrderSummaryRequest { WorkOrderId = ownerId });
            return Result(response, response.PurchaseOrders);
        }
    }
}
