/*
 * Drives the booking diary: the days with booked work orders come from the accounts receivable
 * service; picking a day lists its jobs. Add opens a new work order, Edit (or the view button)
 * opens the selected job's work order, and the diary is reloaded when a work order changes.
 */
using System;
using System.Linq;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Observer;
using Qualetec.Observer.EventArgs;
using Qualetec.Observer.EventNotification;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Common.Commands;
using Qualetec.Windows.Common.Presenter;
using Qualetec.Windows.Controls;
using Qualetec.Windows.Controls.Button;
using Qualetec.Windows.Manager.Contracts;
using Qualetec.Windows.View.Booking;

namespace Qualetec.Windows.Presenter.Booking
{
    /// <summary>
    /// Two linked grids: the diary grid lists the days from the service, and its selection fills
    /// the job grid; _days and _jobs are the grids' binding sources, and each reload clears and
    /// refills those same lists rather than replacing them.
    /// </summary>
    public class SearchBookingPresenter : SearchPresenter<IManageBookingView>
    {
        private AsyncBindingList<BookingDairySummary> _days;
        private AsyncBindingList<BookingJobSummary> _jobs;
        /// <summary>
        /// Token for the work-order change subscription, handed back to Unsubscribe in Dispose.
        /// </summary>
        private SubscriptionToken _workOrderToken;

        public SearchBookingPresenter(IManageBookingView view, BookingCommandInfo commandInfo)
            : base(view)
        {
        }

        public override void PreparePresenter()
        {
            // The sources are created before any handler is wired, because OnDaySelected and
            // LoadBookings write into them.
            _days = View.BookingDairyGrid.CreateSource();
            _jobs = View.BookingJobGrid.CreateSource();
            ViewTextHeaderName = "Bookings";
            // Edit stays off until OnDaySelected finds jobs; nothing in this presenter turns
            // delete back on.
            View.AllowEdit = false;
            View.AllowDelete = false;
            View.BookingDairyGrid.SelectionChanged += OnDaySelected;
            View.OnViewButtonClick += OnViewButtonClick;
            // Every published work-order change reloads the whole diary, on the UI thread, since
            // LoadBookings touches the grids.
            _workOrderToken = ObserverHelper.GetEvent<RecordChangedEvent<DorlaBex.Service.Common.DTO.WorkOrder>>().Subscribe(args => LoadBookings(), ThreadOption.UIThread);
            base.PreparePresenter();
        }

        protected override void InitializeData()
        {
            base.InitializeData();
            // First load; the same method runs again on each work-order change.
            LoadBookings();
        }

        protected override void OnButtonClick(object sender, ButtonType buttonType)
        {
            // Add and Edit are handled here; every other button goes to the base presenter.
            switch (buttonType)
            {
                case ButtonType.Add:
                    // Add opens a blank work order and ignores the selected day and job.
                    ApplicationManager.Manager<IWorkOrderManager>().Execute(new AddCommand());
                    break;
                case ButtonType.Edit:
                    OpenJob();
                    break;
                default:
                    base.OnButtonClick(sender, buttonType);
                    break;
            }
        }

        /// <summary>
        /// The view button behaves the same as Edit.
        /// </summary>
        private void OnViewButtonClick(object sender, ButtonType buttonType, EventArgs e)
        {
            OpenJob();
        }

        private void OpenJob()
        {
            var job = View.BookingJobGrid.SelectedBookingJob;
            // With no job selected nothing opens; otherwise the job's Id goes to the work order
            // editor as its UniqueId.
            if (job != null)
                ApplicationManager.Manager<IWorkOrderManager>().Execute(new EditCommand(new WorkOrderCommandInfo { UniqueId = job.Id }));
        }

        private void LoadBookings()
        {
            // The request sets no filter fields, and every reload fetches the list again.
            var response = Agent.AccountReceivableService.FindBooking(new FindBookingRequest());
            // On failure the grids keep their previous rows and only a warning is shown.
            if (!response.Success)
            {
                ApplicationManager.MessageShowWarning(response.Message, "Unable to load bookings");
                return;
            }
            View.BookingDairyGrid.BeginDataBinding();
            _days.Clear();
            // Days are shown earliest first, whatever order the service returns them in.
            _days.AddRange(response.Bookings.OrderBy(b => b.BookingDate));
            View.BookingDairyGrid.EndDataBinding();
            // The header carries the day count, e.g. "Bookings (3)" for three days.
            View.HeaderText(string.Format("{0} ({1})", ViewTextHeaderName, _days.Count));
            View.BookingDairyGrid.SelectFirstRow();
            // Called directly so the job grid follows the new first row even if SelectFirstRow
            // raises no SelectionChanged; running twice only repeats the same clear and refill.
            OnDaySelected(this, EventArgs.Empty);
        }

        private void OnDaySelected(object sender, EventArgs e)
        {
            var day = View.BookingDairyGrid.SelectedBookingDairy;
            View.BookingJobGrid.BeginDataBinding();
            _jobs.Clear();
            // A null day, or a day whose Jobs is null, leaves the job grid empty.
            if (day != null && day.Jobs != null)
                _jobs.AddRange(day.Jobs);
            View.BookingJobGrid.EndDataBinding();
            // Edit is allowed only while the chosen day has at least one job.
            View.AllowEdit = _jobs.Any();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The grid handlers and the work-order subscription are removed before the base
                // dispose, so neither grid events nor change notices call into this presenter
                // afterwards.
                View.BookingDairyGrid.SelectionChanged -= OnDaySelected;
                View.OnViewButtonClick -= OnViewButtonClick;
                ObserverHelper.GetEvent<RecordChangedEvent<DorlaBex.Service.Common.DTO.WorkOrder>>().Unsubscribe(_workOrderToken);
                _days = null;
                _jobs = null;
            }
            base.Dispose(disposing);
        }
    }
}
