/*
 * Connects the vehicle Model form to AutoManager using fully qualified type names. ModelFormHolder
 * gives the identity and ModelFormBuilder builds the form. The add and edit presenters wrap
 * command.FormBuilder.Form as an IModelView, together with the info cast to ModelCommandInfo.
 */
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Manager.Contracts;
using Qualetec.Windows.Presentation.Vehicle;

namespace Qualetec.Windows.Manager.Vehicle
{
    public class ModelManager : AutoManager,IModelManager 
    {
        public ModelManager()
            : base(new ModelFormHolder())
        {
        }

        protected override Qualetec.Windows.Builder.FormBuilder CreateFormBuilder(Qualetec.Windows.Interfaces.IFormInformation formInfo, Qualetec.Windows.Commands.Command command = null)
        {
            return new ModelFormBuilder(formInfo);
        }

        public override Qualetec.Windows.Presenter.IPresenter CreateAddPresenter(Qualetec.Windows.Commands.Command command)
        {
            // Forwards null, so the add presenter receives a null ModelCommandInfo; the edit
            // overload does the same.
            return CreateAddPresenter(command, null);
        }

        public override Presenter.IPresenter CreateAddPresenter(Commands.Command command, CommandInfos.ICommandInfo commandInfo)
        {
            // The view interface comes from the View.Model namespace, while the presenters come
            // from Presenter.Vehicle.
            return new Presenter.Vehicle.AddModelPresenter(command.FormBuilder.Form as View.Model.IModelView,
                commandInfo as Common.CommandInfos.ModelCommandInfo);
        }

        public override Qualetec.Windows.Presenter.IPresenter CreateEditPresenter(Qualetec.Windows.Commands.Command command)
        {
            return CreateEditPresenter(command, null);
        }

        public override Presenter.IPresenter CreateEditPresenter(Commands.Command command, CommandInfos.ICommandInfo commandInfo)
        {
            return new Presenter.Vehicle.EditModelPresenter(command.FormBuilder.Form as View.Model.IModelView,
                commandInfo as Common.CommandInfos.ModelCommandInfo);
        }

    }
}
