using System;
using System.Collections.Generic;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Windows.Presentation.Common;

namespace Qualetec.Windows.Presentation.History.Controls
{
    /// <summary>
    /// The audit history of the record of the form it sits on.
    /// </summary>
    public class HistoryGrid : RecordTabGrid<AuditLogSummary>
    {
        protected override IEnumerable<AuditLogSummary> FindRecords(Guid ownerId)
        {
            var response = Agent.CompanyService.FindAuditLogSummary(new FindAuditLogSummaryRequest { AuditableId = ownerId });
            return Result(response, response.AuditLogs);
        }
    }
}
