/*
 * A grid of audit log summaries tied to one read-only owner id, exposing the selected entry and
 * visibility, dispose and double-click events.
 */
using System;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows.Interfaces;


namespace Qualetec.Windows.View.History
{
    public interface IHistoryGrid : IGridControl<AuditLogSummary>
    {
        Guid OwnerId { get; }
        AuditLogSummary SelectedHistory { get; }
        event EventHandler VisibleChanged;
        event EventHandler Disposed;
        event EventHandler DoubleClick;
    }
}
