/*
 * The booking diary: days on the left, the selected day's jobs on the right.
 */
using System;
using System.Windows.Forms;
using Qualetec.Windows.Controls.Button;
using Qualetec.Windows.Presentation.Booking.Controls;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.Booking;

namespace Qualetec.Windows.Presentation.Booking.Forms
{
    /// <summary>
    /// The diary view is a search form with no criteria control. Because Arrange gets null
    /// criteria, PrepareView has no Setup to call, and the job grid's buttons reach the presenter
    /// through SearchForm's OnButtonClick.
    /// </summary>
    public class ManageBookingForm : SearchForm, IManageBookingView
    {
        /// <summary>
        /// Docked left at a fixed 220 pixels. The job grid, which Arrange docks to Fill, takes the
        /// width that remains.
        /// </summary>
        private readonly BookingDairyGrid _days = new BookingDairyGrid { Dock = DockStyle.Left, Width = 220 };
        private readonly BookingJobGrid _jobs = new BookingJobGrid();

        public ManageBookingForm()
        {
            Arrange(null, _jobs);
            Controls.Add(_days);
            // The handler is built again on each click, so the View button raises
            // OnViewButtonClick with ButtonType.View only when a subscriber exists at that moment.
            var view = Action("&View work order", () => (s, e) => { if (OnViewButtonClick != null) OnViewButtonClick(this, ButtonType.View, e); });
        }

        public event ButtonClickEventHandler OnViewButtonClick;

        public IBookingDairyGrid BookingDairyGrid { get { return _days; } }
        public IBookingJobGrid BookingJobGrid { get { return _jobs; } }
        /// <summary>
        /// Both setters are write-only and reach only the job grid; the day grid keeps its own
        /// settings.
        /// </summary>
        public bool AllowEdit { set { _jobs.AllowEdit = value; } }
        public bool AllowDelete { set { _jobs.AllowDelete = value; } }
    }
}
