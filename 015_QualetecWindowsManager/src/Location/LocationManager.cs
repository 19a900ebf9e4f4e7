/*
 * Provides the location form builder plus add and edit presenters on top of AutoManager. Both
 * presenters receive the built form cast to ILocationView and the command info cast to
 * LocationCommandInfo. The one-argument overloads pass a null info, which the cast keeps as null.
 */
using Qualetec.Windows.Builder;
using Qualetec.Windows.CommandInfos;
using Qualetec.Windows.Commands;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Manager.Contracts;
using Qualetec.Windows.Presentation.Location;
using Qualetec.Windows.Presenter;
using Qualetec.Windows.Presenter.Location;
using Qualetec.Windows.View.Location;

namespace Qualetec.Windows.Manager.Location
{
    public class LocationManager : AutoManager, ILocationManager
    {

        public LocationManager()
            : base(new LocationFormHolder())
        {
        }

        

        protected override FormBuilder CreateFormBuilder(IFormInformation formInfo, Command command = null)
        {
            // The command is ignored, so every location form is built from the form information
            // alone.
            return new LocationFormBuilder(formInfo);
        }

        public override IPresenter CreateAddPresenter(Command command)
        {
            return CreateAddPresenter(command, null);
        }

        public override IPresenter CreateAddPresenter(Command command, ICommandInfo commandInfo)
        {
            return new AddLocationPresenter(command.FormBuilder.Form as ILocationView, commandInfo as LocationCommandInfo);
        }

        public override IPresenter CreateEditPresenter(Command command)
        {
            return CreateEditPresenter(command, null);
        }

        public override IPresenter CreateEditPresenter(Command command, ICommandInfo commandInfo)
        {
            // Add and edit share ILocationView and the same builder, so one form type serves both
            // presenters.
            return new EditLocationPresenter(command.FormBuilder.Form as ILocationView, commandInfo as LocationCommandInfo);
        }
    }
}
