using System;
using System.Collections.Generic;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Windows.Presentation.Common;

namespace Qualetec.Windows.Presentation.Receive.Controls
{
    /// <summary>
    /// The payments received from the customer of the form it sits on.
    /// </summary>
    public class TransactionControl : RecordTabGrid<PaymentSummary>
    {
        protected override IEnumerable<PaymentSummary> FindRecords(Guid ownerId)
        {
            var response = Agent.AccountReceivableService.FindPaymentSummary(new FindPaymentSummaryRequest { EntityId = ownerId });
            return Result(response, response.Payments);
        }
    }
}
