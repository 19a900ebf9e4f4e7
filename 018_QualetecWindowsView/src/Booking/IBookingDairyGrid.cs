/*
 * Describes a paged grid of BookingDairySummary rows that reports selection changes and exposes
 * the currently selected row.
 */
namespace Qualetec.Windows.View.Booking
{
    using System;

    using Qualetec.DorlaBex.Service.Common.DTO;
    using Qualetec.Windows.Interfaces;
    using Qualetec.Windows.Controls;

    public interface IBookingDairyGrid : IGridControl<BookingDairySummary>, IControlDataBinding, Qualetec.Windows.View.IPagedControl
    {
        event EventHandler SelectionChanged;

        BookingDairySummary SelectedBookingDairy { get; }
    }
}
