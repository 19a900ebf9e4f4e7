/*
 * Adds a new vehicle make through the vehicle service. A fresh make record replaces the one the
 * presenter holds, and the base save step then works on it. Execute sends that one record to the
 * service, and OnSaved announces the addition and passes the make's id to Executed listeners. A
 * failed add is shown to the user as a warning with the service's message.
 */
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.DorlaBex.Service.Contracts;
using Qualetec.Observer;
using Qualetec.Windows;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Common.Events;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Presentation;
using Qualetec.Windows.View.Make;

namespace Qualetec.Windows.Presenter.Vehicle
{
    public class AddMakePresenter : MakePresenter
    {
        public override event ExecuteItemHandler Executed;

        public AddMakePresenter(IMakeView view, MakeCommandInfo info)
            : base(view, info) { }

        /// <summary>
        /// Runs before Execute, so the base save step works on a newly created make rather than on
        /// whatever VehicleMake held before.
        /// </summary>
        protected override void ProcessDataTobeSaved()
        {
            VehicleMake = DorlaBex.Service.Common.DTO.VehicleMake.CreateNew();
            base.ProcessDataTobeSaved();
        }

        protected override bool Execute()
        {
            IVehicleService service = Agent.AccountReceivableService;

            AddVehicleMakeResponse response;
            // The request carries an array, so the single make is wrapped as a one-element array.
            AddVehicleMakeRequest request = new AddVehicleMakeRequest();
            request.VehicleMakes = new VehicleMake[] { VehicleMake };

            response = service.AddVehicleMake(request);
            // Execute returns the service's Success flag unchanged; on failure the user also sees
            // the service's own message.
            if (!response.Success)
                ApplicationManager.MessageShowWarning(response.Message, "Unable to add vehicle make");

            return response.Success;
        }

        /// <summary>
        /// Listeners are told a record was added first, and only then does Executed receive the id
        /// of the make that was sent.
        /// </summary>
        protected override void OnSaved()
        {
            NotifyChanged(RecordState.Added);
            if (Executed != null)
                Executed(VehicleMake.Id);
        }

        protected override void SetTitle()
        {
            View.Title = "Add Vehicle Make";
        }
    }
}
