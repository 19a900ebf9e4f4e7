using System;
using System.Collections.Generic;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Windows.Presentation.Common;

namespace Qualetec.Windows.Presentation.SupplierInvoice.Controls
{
    /// <summary>
    /// The supplier invoices of the work order of the form it sits on.
    /// </summary>
    public class WorkOrderSupplierInvoiceGrid : RecordTabGrid<SupplierInvoiceSummary>
    {
        protected override IEnumerable<SupplierInvoiceSummary> FindRecords(Guid ownerId)
        {
            var response = Agent.AccountPayableService.FindSupplierInvoiceSummary(new FindSupplierInvoiceSummaryRequest { WorkOrderId = ownerId });
            return Result(response, response.SupplierInvoices);
        }
    }
}
