/*
 * The work orders booked on the selected day.
 */
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.Booking;

namespace Qualetec.Windows.Presentation.Booking.Controls
{
    public class BookingJobGrid : GridControl<BookingJobSummary>, IBookingJobGrid
    {
        public BookingJobSummary SelectedBookingJob { get { return Selected; } }
    }
}
