/*
 * Base for the vehicle make form presenters. It copies the Make text between the VehicleMake
 * object and the view in both directions. After a save or delete it publishes a record-changed
 * event for VehicleMake. VehicleMake must be assigned before either copy method runs.
 */
namespace Qualetec.Windows.Presenter.Vehicle
{
    using Qualetec.DorlaBex.Service.Common.DTO;
    using Qualetec.Windows.Common.CommandInfos;
    using Qualetec.Windows.Common.Presenter;

    using EventNotification = Observer.EventNotification;
    using EventArgs = Observer.EventArgs;
    using Observer;
    using Qualetec.Windows.View.Make;

    public abstract class MakePresenter : ModePresenter<IMakeView>
    {
        MakeCommandInfo info;
        protected MakePresenter(IMakeView view, MakeCommandInfo info) : base(view)
        {
            this.info = info;
        }
        protected VehicleMake VehicleMake
        {
            get;
            set;
        }

        protected MakeCommandInfo Info
        {
            get { return info; }
        }

        protected void InitializeVehicleMakeData()
        {
             View.VehicleMake.Make = VehicleMake.Make;
        }

        protected override void ProcessDataTobeSaved()
        {
            VehicleMake.Make = View.VehicleMake.Make;
        }

        protected void NotifyChanged(RecordState recordState)
        {
            // The single changed make is sent as a one-element array with its record state to any
            // subscribers.
            ObserverHelper.GetEvent<EventNotification.RecordChangedEvent<VehicleMake>>().Publish(new EventArgs.RecordChangedEventArgs<VehicleMake>(new[] { this.VehicleMake }, recordState));
        }
    }
}
