using System;
using System.Collections.Generic;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Windows.Presentation.Common;

namespace Qualetec.Windows.Presentation.Invoice.Controls
{
    /// <summary>
    /// The invoices raised from the work order of the form it sits on.
    /// </summary>
    public class WorkOrderInvoiceGrid : RecordTabGrid<InvoiceSummary>
    {
        protected override IEnumerable<InvoiceSummary> FindRecords(Guid ownerId)
        {
            var response = Agent.AccountReceivableService.FindInvoiceSummary(new FindInvoiceSummaryRequest { WorkOrderId = ownerId });
            return Result(response, response.Invoices);
        }
    }
}
