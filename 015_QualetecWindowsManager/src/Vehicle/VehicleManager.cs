/*
 * Connects the Vehicle form to AutoManager for add, edit, find and select. Select runs a select
 * command and hands back its chosen summary. The add, edit and search presenters cast
 * command.FormBuilder.Form to a vehicle view, while the select presenter receives the command
 * itself. Every factory casts the info to VehicleCommandInfo, which gives null for any other type.
 */
using Qualetec.Windows.Builder;
using Qualetec.Windows.Commands;
using Qualetec.Windows.CommandInfos;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Common.Commands;
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Manager.Contracts;
using Qualetec.Windows.Presentation.Vehicle;
using Qualetec.Windows.Presenter;
using Qualetec.Windows.Presenter.Vehicle;
using Qualetec.Windows.View.Supplier;
using Qualetec.Windows.View.Vehicle;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.DorlaBex.Service.Common.DTO;

namespace Qualetec.Windows.Manager.Vehicle
{
    public class VehicleManager : AutoManager, IVehicleManager
    {
        public VehicleManager()
            : base(new VehicleFormHolder())
        {
        }

        protected override FormBuilder CreateFormBuilder(IFormInformation formInfo, Command command = null)
        {
            return new VehicleFormBuilder(formInfo);
        }

        /// <summary>
        /// Runs the command through Execute and only then reads SelectedValue. The result is
        /// whatever the command holds once Execute returns, and if nothing set it, that is the
        /// property's existing value.
        /// </summary>
        public VehicleSummary Select(SelectCommand<VehicleSummary> command)
        {
            Execute(command);
            return command.SelectedValue;
        }

        public override IPresenter CreateAddPresenter(Command command)
        {
            // Forwards null, so the add presenter gets a null VehicleCommandInfo; the edit
            // overload does the same.
            return CreateAddPresenter(command, null);
        }

        public override IPresenter CreateAddPresenter(Command command, ICommandInfo commandInfo)
        {
            return new AddVehiclePresenter(command.FormBuilder.Form as IVehicleView,
                commandInfo as VehicleCommandInfo);
        }

        public override IPresenter CreateEditPresenter(Command command)
        {
            return CreateEditPresenter(command, null);
        }

        public override IPresenter CreateEditPresenter(Command command, ICommandInfo commandInfo)
        {
            return new EditVehiclePresenter(command.FormBuilder.Form as IVehicleView,
                commandInfo as VehicleCommandInfo);
        }

        public override IPresenter CreateSearchPresenter(Command command, ICommandInfo commandInfo)
        {
            return new FindVehiclePresenter(command.FormBuilder.Form as IFindVehicleView,
                commandInfo as VehicleCommandInfo);
        }

        public override IPresenter CreateSelectPresenter(Command command, ICommandInfo commandInfo)
        {
            // Receives the whole command instead of a cast form, unlike the other presenters here.
            return new SelectVehiclePresenter(command,
                commandInfo as VehicleCommandInfo);
        }
    }
}
