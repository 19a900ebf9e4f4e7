/*
 * The booking diary: one row per day with booked work orders.
 */
using System;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.Booking;

namespace Qualetec.Windows.Presentation.Booking.Controls
{
    public class BookingDairyGrid : GridControl<BookingDairySummary>, IBookingDairyGrid
    {
        public BookingDairyGrid()
        {
            DisplayButtons = false;
            // Forwards the inner grid's SelectionChanged as this control's own event, with this
            // control as sender; the null check skips raising it when nothing is subscribed.
            GridResult.SelectionChanged += (s, e) => { if (SelectionChanged != null) SelectionChanged(this, e); };
        }

        public event EventHandler SelectionChanged;

        /// <summary>
        /// Exposes the base Selected item under the name the interface expects.
        /// </summary>
        public BookingDairySummary SelectedBookingDairy { get { return Selected; } }
    }
}
