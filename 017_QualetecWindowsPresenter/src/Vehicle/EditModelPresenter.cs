/*
 * Edits an existing vehicle model. It fetches the model whose id the view holds, binds it inside a
 * begin/end binding pair, then runs the base initialisation. Execute sends the changed model back
 * as an update, and OnSaved reports a modification and passes the model's id to Executed. Failed
 * loads and saves are shown as warnings carrying the service's message.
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
using System;
using System.Linq;

namespace Qualetec.Windows.Presenter.Vehicle
{
    public class EditModelPresenter : ModelPresenter
    {
        public override event ExecuteItemHandler Executed;

        public EditModelPresenter(IModelView view, ModelCommandInfo info)
            : base(view, info) { }

        /// <summary>
        /// GetModel runs first because InitializeVehicleModel and SetTitle both depend on
        /// VehicleModel being set.
        /// </summary>
        protected override void InitializeData()
        {
            VehicleModel = GetModel();
            if (VehicleModel == null)
                return;
            View.BeginDataBinding();
            InitializeVehicleModel();
            base.InitializeData();
            View.EndDataBinding();
        }

        /// <summary>
        /// The edited model goes to the service as a one-element array, and the result is the
        /// service's Success flag.
        /// </summary>
        protected override bool Execute()
        {
            IVehicleService service = Agent.AccountReceivableService;

            UpdateVehicleModelResponse response;
            UpdateVehicleModelRequest request = new UpdateVehicleModelRequest();
            request.VehicleModels = new VehicleModel[] { VehicleModel };

            response = service.UpdateVehicleModel(request);
            if (!response.Success)
                ApplicationManager.MessageShowWarning(response.Message, "Unable to save vehicle model");

            return response.Success;
        }

        protected override void OnSaved()
        {
            // The modification is announced before Executed is raised with the model id.
            NotifyChanged(RecordState.Modified);
            if (Executed != null)
                Executed(VehicleModel.Id);
        }

        /// <summary>
        /// With a Model value of "Model1", the title becomes "Edit Vehicle Model -- Model1".
        /// </summary>
        protected override void SetTitle()
        {
            if (VehicleModel == null)
                return;
            View.Title = string.Format("Edit Vehicle Model -- {0}", VehicleModel.Model);
        }

        /// <summary>
        /// Looks the model up by the view's UniqueId. A failed lookup shows a warning and hands
        /// back null; otherwise the first returned model, or null when the list is empty.
        /// </summary>
        private VehicleModel GetModel()
        {
            IVehicleService service = Agent.AccountReceivableService;

            FindVehicleModelResponse response;
            FindVehicleModelRequest request = new FindVehicleModelRequest();
            request.VehicleModelIds = new Guid[] { View.UniqueId };

            response = service.FindVehicleModel(request);
            if (!response.Success)
            {
                ApplicationManager.MessageShowWarning(response.Message, "Unable to load vehicle model");
                return null;
            }

            return response.VehicleModels == null ? null : response.VehicleModels.FirstOrDefault();
        }
    }
}
