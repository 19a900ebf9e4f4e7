/*
 * Reuses the vehicle search screen as a picker. Edit, delete and action are turned off. A Select
 * button is enabled only once the loaded list has rows. Choosing Select stores the highlighted
 * VehicleSummary on the SelectCommand and then completes the form through the base Accept
 * handling.
 */
namespace Qualetec.Windows.Presenter.Vehicle
{
    using Qualetec.DorlaBex.Service.Common.DTO;
    using Qualetec.Windows.Common.CommandInfos;
    using Qualetec.Windows.Common.Commands;
    using Qualetec.Windows.Controls.Button;
    using Qualetec.Windows.View.Vehicle;
    using System.Linq;

    public class SelectVehiclePresenter : FindVehiclePresenter
    {
        private SelectCommand<VehicleSummary> command; 
        
        /// <summary>
        /// The view is the command's form, which must implement IFindVehicleView; the command is
        /// expected to be a SelectCommand&lt;VehicleSummary&gt;.
        /// </summary>
        public SelectVehiclePresenter(Commands.Command command, VehicleCommandInfo commandInfo) : base(command.FormBuilder.Form as IFindVehicleView, commandInfo)
        {
            this.command = command as SelectCommand<VehicleSummary>;
            IncludeInActiveCustomer = false;
        }

        public override void PreparePresenter()
        {
            base.PreparePresenter();
            // Set after base.PreparePresenter so that this header is the one that stays.
            this.ViewTextHeaderName = "Select a vehicle";

            View.DisplayEdit = false;
            View.DisplayDelete = false;
            View.DisplaySelect = true;
            // Select is shown but stays disabled until OnLoadVehicleCompleted finds at least one
            // vehicle.
            View.AllowSelect = false;
            View.AllowAcceptButton = false;
        }

        protected override void OnLoadVehicleCompleted()
        {
            base.OnLoadVehicleCompleted();
            // An empty result leaves Select disabled, so nothing can be accepted from an empty
            // list.
            bool select = this.Vehicles.Any();
            View.AllowSelect = select;
            View.AllowEdit = false;
            View.AllowDelete = false;
            View.AllowAction = false;
            this.SetupCommandActions(false);
        }

        protected override void OnButtonClick(object sender, ButtonType buttonType)
        {
            if (buttonType == ButtonType.Select)
            {
                this.OnSelecteVehicle();
                return;
            }
            base.OnButtonClick(sender, buttonType);
        }

        private void OnSelecteVehicle()
        {
            VehicleSummary selected = View.VehicleGrid.SelectedVehicle;
            command.SelectedValue = selected;
            // Calls base.OnButtonClick directly, so the Accept is handled by the inherited logic
            // and never re-enters this override's Select branch.
            base.OnButtonClick(this, ButtonType.Accept);
        }
    }
}
