/*
 * Describes a bindable grid of BookingJobSummary rows whose selected row can be read but not set.
 */
namespace Qualetec.Windows.View.Booking
{
    using Qualetec.Windows.Interfaces;
    using Qualetec.Windows.Controls;

    using Qualetec.DorlaBex.Service.Common.DTO;

    public interface IBookingJobGrid : IGridControl<BookingJobSummary>, IControlDataBinding
    {
        BookingJobSummary SelectedBookingJob { get; }
    }
}
