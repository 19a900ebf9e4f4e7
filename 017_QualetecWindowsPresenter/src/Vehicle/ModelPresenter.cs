/*
 * Base for the vehicle model form presenters. It holds the VehicleModel being edited and copies
 * its Model text to the view and back. It publishes a record-changed event after changes.
 * VehicleModel must be assigned before InitializeVehicleModel or ProcessDataTobeSaved runs.
 */
namespace Qualetec.Windows.Presenter.Vehicle
{
    using Qualetec.DorlaBex.Service.Common.DTO;
    using Qualetec.Observer;
    using Qualetec.Windows.Common.CommandInfos;
    using Qualetec.Windows.Common.Presenter;
    using Qualetec.Windows.View.Model;

    using EventNotification = Observer.EventNotification;
    using EventArgs = Observer.EventArgs;

    public abstract class ModelPresenter : ModePresenter<IModelView>
    {
        private ModelCommandInfo info;

        protected ModelPresenter(IModelView view, ModelCommandInfo commandInfo) : base(view)
        {
            info = commandInfo;
        }

        protected ModelCommandInfo Info
        {
            get { return info; }
        }

        protected VehicleModel VehicleModel
        {
            get;
            set;
        }

        protected override void InitializeData()
        {
            // Sets the title before base initialization, the opposite order to UserPresenter and
            // VehiclePresenter.
            this.SetTitle();
            base.InitializeData();
        }

        protected void InitializeVehicleModel()
        {
            View.VehicleModel.Model = VehicleModel.Model;
        }

        protected override void ProcessDataTobeSaved()
        {
            VehicleModel.Model = View.VehicleModel.Model;
        }

        protected void NotifyChanged(RecordState recordState)
        {
            // Publishes the one changed model, wrapped in an array, with its record state.
            ObserverHelper.GetEvent<EventNotification.RecordChangedEvent<VehicleModel>>().Publish(new EventArgs.RecordChangedEventArgs<VehicleModel>(new[] { this.VehicleModel }, recordState));
        }
    }
}
