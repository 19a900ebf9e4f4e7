/*
 * Adds a vehicle, optionally for a known owner, through the vehicle service. Initialisation binds
 * the view in one batch: it pre-fills an owned vehicle when the command names an owner, runs the
 * base setup, then applies defaults. On save a fresh vehicle is built and sent with the make,
 * model and customer name typed in the view. The service's returned vehicle replaces the local
 * one, so OnSaved reports the stored record's id.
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
using System;
using System.Linq;

namespace Qualetec.Windows.Presenter.Vehicle
{
    public class AddVehiclePresenter : VehiclePresenter
    {
        public override event ExecuteItemHandler Executed;

        public AddVehiclePresenter(IVehicleView view, VehicleCommandInfo commandInfo)
            : base(view, commandInfo) { }

        /// <summary>
        /// Order matters here. The owner data must exist before base.InitializeData binds it, and
        /// the defaults come after so they overwrite what the base bound. Focus is set only once
        /// binding has ended.
        /// </summary>
        protected override void InitializeData()
        {
            View.BeginDataBinding();
            InitializeForOwnedVehicle();
            base.InitializeData();
            InitializeDefaultValues();
            View.EndDataBinding();
            View.Vehicle.InitialFocus();
        }

        /// <summary>
        /// Each save starts from a newly created vehicle, and the base step then works on it
        /// instead of on the one built during initialisation.
        /// </summary>
        protected override void ProcessDataTobeSaved()
        {
            Vehicle = DorlaBex.Service.Common.DTO.Vehicle.CreateNew();
            base.ProcessDataTobeSaved();
        }

        protected override bool Execute()
        {
            IVehicleService service = Agent.AccountReceivableService;

            AddVehicleResponse response;
            AddVehicleRequest request = new AddVehicleRequest();

            // Besides the vehicle record, the request carries the view's make, model and customer
            // name as separate values.
            request.Vehicles = new DorlaBex.Service.Common.DTO.Vehicle[] { Vehicle };
            request.Make = View.Vehicle.Make;
            request.Model = View.Vehicle.Model;
            request.CustomerName = View.Vehicle.CustomerName;

            response = service.AddVehicle(request);
            if (!response.Success)
                ApplicationManager.MessageShowWarning(response.Message, "Unable to add vehicle");
            else
                Vehicle = response.AddedVehicles.FirstOrDefault();

            return response.Success;
        }

        /// <summary>
        /// Unlike the make and model presenters, Executed is raised with the vehicle id before
        /// listeners are told a record was added.
        /// </summary>
        protected override void OnSaved()
        {
            if (Executed != null)
                Executed(Vehicle.Id);

            NotifyChanged(RecordState.Added);
        }

        protected override void SetTitle()
        {
            View.Title = "Add Vehicle";
        }

        /// <summary>
        /// Runs only when command info exists and names a non-empty owner id. It builds a vehicle
        /// owned by that client, dated to the current calendar year, binds it through the base, and
        /// locks the owner field so it cannot be changed.
        /// </summary>
        private void InitializeForOwnedVehicle()
        {
            if (CommandInfo != null && CommandInfo.OwnerId != Guid.Empty)
            {
                Vehicle = DorlaBex.Service.Common.DTO.Vehicle.CreateNew();
                Vehicle.ClientId = CommandInfo.OwnerId;
                Vehicle.ClientOwnVehicle = true;
                Vehicle.Year = DateTime.Today.Year;

                base.InitializeVehicleData();
                View.Vehicle.AllowEditOwner = false;
            }
        }

        /// <summary>
        /// These values are applied after base initialisation, so they replace whatever the base
        /// bound for make id and fuel type.
        /// </summary>
        private void InitializeDefaultValues()
        {
            View.Vehicle.MakeId = Guid.Empty;
            View.Vehicle.FuelType = 1;
        }

    }
}
