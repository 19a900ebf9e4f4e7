/*
 * Describes a booking search view that combines a diary grid and a job grid, raises view button
 * clicks, and takes write-only edit and delete permissions.
 */
namespace Qualetec.Windows.View.Booking
{
    using Qualetec.Windows.Controls.Button;
    using Qualetec.Windows.Interfaces;
    using Qualetec.Windows.Plugins.ControlProvider;
    using Qualetec.Windows.Plugins.Interfaces;

    public interface IManageBookingView : ISearchView, IView, IFormHandler, ISuspendEvents, ICustomPropertyHandler, ICustomActionHandler
    {
        event ButtonClickEventHandler OnViewButtonClick;

        /// <summary>
        /// Both grids are get-only properties, so callers work with the grid instances the view
        /// supplies.
        /// </summary>
        IBookingDairyGrid BookingDairyGrid { get; }

        IBookingJobGrid BookingJobGrid { get; }

        /// <summary>
        /// Sets allow edit
        /// </summary>
        bool AllowEdit { set; }

        /// <summary>
        /// Sets allow delete
        /// </summary>
        bool AllowDelete { set; }
    }
}
