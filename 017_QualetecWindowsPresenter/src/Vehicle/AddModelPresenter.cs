/*
 * Adds a new vehicle model under a make given by the command info. The title is set before the
 * base initialisation runs. Saving creates a fresh model, stamps it with the command's make id and
 * lets the base save step work on it. Execute sends the one model to the service, and OnSaved
 * reports the addition and passes the model's id to Executed.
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
using Qualetec.Windows.View.Model;

namespace Qualetec.Windows.Presenter.Vehicle
{
    public class AddModelPresenter : ModelPresenter
    {
        public override event ExecuteItemHandler Executed;

        public AddModelPresenter(IModelView view, ModelCommandInfo info)
            : base(view, info) { }

        /// <summary>
        /// SetTitle runs here, ahead of base.InitializeData, so the title is in place before the
        /// base class sets up the screen.
        /// </summary>
        protected override void InitializeData()
        {
            SetTitle();
            base.InitializeData();
        }

        /// <summary>
        /// The new model is tied to the make the screen was opened for by copying Info.MakeId onto
        /// it before the base save step runs.
        /// </summary>
        protected override void ProcessDataTobeSaved()
        {
            VehicleModel = VehicleModel.CreateNew();
            VehicleModel.MakeId = Info.MakeId;
            base.ProcessDataTobeSaved();
        }

        protected override void SetTitle()
        {
            View.Title = "Add Vehicle Model";
        }

        protected override bool Execute()
        {
            IVehicleService service = Agent.AccountReceivableService;

            AddVehicleModelResponse response;
            AddVehicleModelRequest request = new AddVehicleModelRequest();
            // The service expects an array of models; a single-element array holds the one being
            // added.
            request.VehicleModels = new VehicleModel[] { VehicleModel };

            response = service.AddVehicleModel(request);
            // On failure the service's message is shown and false is returned; on success true is
            // returned.
            if (!response.Success)
                ApplicationManager.MessageShow(response.Message, "Unable to add vehicle model");

            return response.Success;
        }

        protected override void OnSaved()
        {
            // The addition is announced before Executed gets the model id, the same order the make
            // presenters use.
            NotifyChanged(RecordState.Added);
            if (Executed != null)
                Executed(VehicleModel.Id);
        }

    }
}
