/*
 * Fills a record tab grid with quote summaries. FindRecords asks the accounts receivable service
 * for the summaries whose CustomerId is the owner id, then hands the response and its Quotes list
 * to Result.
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
    /// The quotes of the customer of the form it sits on.
    /// </summary>
    public class CustomerQuoteControl : RecordTabGrid<QuoteSummary>
    {
        /// <summary>
        /// The owner id given by the grid is used as the customer filter.
        /// </summary>
        protected override IEnumerable<QuoteSummary> FindRecords(Guid ownerId)
        {
            var response = Agent.AccountReceivableService.FindQuoteSummary(new FindQuoteSummaryRequest { CustomerId = ownerId });
            return Result(response, response.Quotes);
        }
    }
}
