/*
 * Fills a record tab grid with invoice summaries. FindRecords asks the accounts receivable service
 * for the summaries whose CustomerId is the owner id, then hands both the response and its
 * Invoices list to Result.
 */
using System;
using System.Collections.Generic;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Windows.Presentation.Common;

namespace Qualetec.Windows.Presentation.Customer.Tables
{
    /// <summary>
    /// The invoices of the customer of the form it sits on.
    /// </summary>
    public class CustomerInvoiceControl : RecordTabGrid<InvoiceSummary>
    {
        /// <summary>
        /// The owner id given by the grid is used as the customer filter.
        /// </summary>
        protected override IEnumerable<InvoiceSummary> FindRecords(Guid ownerId)
        {
            var response = Agent.AccountReceivableService.FindInvoiceSummary(new FindInvoiceSummaryRequest { CustomerId = ownerId });
            return Result(response, response.Invoices);
        }
    }
}
