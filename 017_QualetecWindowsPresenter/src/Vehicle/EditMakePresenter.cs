/*
 * Edits an existing vehicle make. It loads the make whose id the view holds, binds it to the view
 * in one batch, then lets the base class initialise. Execute sends the edited make back as an
 * update, and OnSaved reports a modification and passes the make's id to Executed. Load and save
 * failures both appear as warnings with the service's message.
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
using System.Linq;

namespace Qualetec.Windows.Presenter.Vehicle
{
    public class EditMakePresenter : MakePresenter
    {
        public override event ExecuteItemHandler Executed;

        public EditMakePresenter(IMakeView view, MakeCommandInfo info)
            : base(view, info) { }

        /// <summary>
        /// The make must be loaded before binding starts, because InitializeVehicleMakeData and the
        /// title both read VehicleMake.
        /// </summary>
        protected override void InitializeData()
        {
            VehicleMake = GetVehicleMake();
            if (VehicleMake == null)
                return;
            View.BeginDataBinding();
            InitializeVehicleMakeData();
            base.InitializeData();
            View.EndDataBinding();
        }

        /// <summary>
        /// Sends the held make as a one-element update and returns the service's Success flag.
        /// </summary>
        protected override bool Execute()
        {
            IVehicleService service = Agent.AccountReceivableService;

            UpdateVehicleMakeResponse response;
            UpdateVehicleMakeRequest request = new UpdateVehicleMakeRequest();
            request.VehicleMakes = new VehicleMake[] { VehicleMake };

            response = service.UpdateVehicleMake(request);
            if (!response.Success)
                ApplicationManager.MessageShowWarning(response.Message, "Unable to update vehicle make");

            return response.Success;
        }

        protected override void OnSaved()
        {
            // Listeners hear of the modification before Executed receives the make's id.
            NotifyChanged(RecordState.Modified);
            if (Executed != null)
                Executed(VehicleMake.Id);
        }

        /// <summary>
        /// For a make whose Make text is "Make1", the title reads "Edit Vehicle Make -- Make1".
        /// </summary>
        protected override void SetTitle()
        {
            if (VehicleMake == null)
                return;
            View.Title = string.Format("Edit Vehicle Make -- {0}", VehicleMake.Make);
        }

        /// <summary>
        /// Finds the make by the view's UniqueId. When the lookup fails, a warning is shown and
        /// null is returned; otherwise the first make in the response, or null if there is none.
        /// </summary>
        private VehicleMake GetVehicleMake()
        {
            IVehicleService service = Agent.AccountReceivableService;

            FindVehicleMakeResponse response;
            FindVehicleMakeRequest request = new FindVehicleMakeRequest();
            request.VehicleMakeIds = new System.Guid[] { View.UniqueId };

            response = service.FindVehicleMake(request);
            if (!response.Success)
            {
                ApplicationManager.MessageShowWarning(response.Message, "Unable to load vehicle make");
                return null;
            }

            return response.VehicleMakes == null ? null : response.VehicleMakes.FirstOrDefault();
        }
    }
}
