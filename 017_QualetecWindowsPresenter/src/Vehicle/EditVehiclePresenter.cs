/*
 * Edits an existing vehicle. It loads the vehicle by the view's id, binds its data, then runs the
 * base initialisation. Saving sends the vehicle with the view's make, model and customer name as
 * an update. The record the service returns replaces the local one, so the refreshed title and the
 * id given to Executed reflect the saved state.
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
using Qualetec.Windows.View.Vehicle;
using System.Linq;

namespace Qualetec.Windows.Presenter.Vehicle
{
    public class EditVehiclePresenter : VehiclePresenter
    {
        public override event ExecuteItemHandler Executed;

        public EditVehiclePresenter(IVehicleView view, VehicleCommandInfo commandInfo)
            : base(view, commandInfo) { }

        /// <summary>
        /// The vehicle is fetched by View.UniqueId, and the first result, or null if none came
        /// back, becomes the one being edited.
        /// </summary>
        protected override void InitializeData()
        {
            IVehicleService service = Agent.AccountReceivableService;
            FindVehicleResponse response = service.FindVehicle(new FindVehicleRequest() { VehicleId = View.UniqueId });
            Vehicle = response.Vehicles.FirstOrDefault();

            // The finally block ensures EndDataBinding runs even if InitializeVehicleData throws,
            // so the view never stays in binding mode; base.InitializeData runs only after binding
            // has closed.
            try
            {
                View.BeginDataBinding();
                InitializeVehicleData();
            }
            finally
            {
                View.EndDataBinding();
            }

            base.InitializeData();
        }

        protected override bool Execute()
        {
            IVehicleService service = Agent.AccountReceivableService;

            UpdateVehicleResponse response;
            UpdateVehicleRequest request = new UpdateVehicleRequest();

            // The make, model and customer name from the view travel alongside the vehicle record
            // in the update request.
            request.Vehicles = new DorlaBex.Service.Common.DTO.Vehicle[] { Vehicle };
            request.Make = View.Vehicle.Make;
            request.Model = View.Vehicle.Model;
            request.CustomerName = View.Vehicle.CustomerName; 

            response = service.UpdateVehicle(request);
            if (!response.Success)
                ApplicationManager.MessageShowWarning(response.Message, "Unable to update vehicle");
            else
                Vehicle = response.UpdatedVehicles.FirstOrDefault();

            return response.Success;
        }

        protected override void OnSaved()
        {
            // The title is rebuilt first so it shows the saved registration number, and only then
            // are Executed and the modification notice raised.
            SetTitle();

            if (Executed != null)
                Executed(Vehicle.Id);

            NotifyChanged(RecordState.Modified);
        }

        /// <summary>
        /// For registration "AB-123" with view make "Make1" and model "Model1", the title reads
        /// "Edit Vehicle -- AB-123 - Make1 Model1".
        /// </summary>
        protected override void SetTitle()
        {
            View.Title = string.Format("Edit Vehicle -- {0} - {1} {2}", Vehicle.RegistrationNo, View.Make, View.Model);
        }
    }
}
