/*
 * Plugs the Make form into the generic AutoManager machinery. The constructor hands the base a
 * MakeFormHolder, CreateFormBuilder supplies a MakeFormBuilder for that form, and the add and edit
 * factories wrap the builder's form as an IMakeView in the matching presenter. Each one-argument
 * factory forwards to its two-argument overload with a null command info.
 */
using Qualetec.Windows.Common;
using Qualetec.Windows.Common.Events;
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Commands;
using Qualetec.Windows.Manager.Contracts;

using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Presentation.Vehicle;
using Qualetec.Windows.View.Make;
using Qualetec.Windows.Presenter.Vehicle;
using Qualetec.Windows.Builder;
using Qualetec.Windows.Presenter;
using Qualetec.Windows.CommandInfos;
using Qualetec.Windows.Common.CommandInfos;

namespace Qualetec.Windows.Manager.Vehicle
{
    public class MakeManager : AutoManager, IMakeManager
    {

        public MakeManager() : base(new MakeFormHolder())
        {
        }

        #region Create FormBuilder / Presenters

        protected override FormBuilder CreateFormBuilder(IFormInformation formInfo, Command command = null)
        {
            return new MakeFormBuilder(formInfo);
        }

        #region Create Add Presenter

        public override IPresenter CreateAddPresenter(Command command)
        {
            return CreateAddPresenter(command, null);
        }

        public override IPresenter CreateAddPresenter(Command command, ICommandInfo commandInfo)
        {
            // The as casts yield null instead of throwing when the form is not an IMakeView or the
            // info is not a MakeCommandInfo, so a null info from the one-argument overload reaches
            // the presenter as null.
            return new AddMakePresenter((command.FormBuilder.Form as IMakeView), (commandInfo as MakeCommandInfo));
        }

        #endregion

        #region Create Edit Presenter

        public override IPresenter CreateEditPresenter(Command command)
        {
            return CreateEditPresenter(command, null);
        }

        public override IPresenter CreateEditPresenter(Command command, ICommandInfo commandInfo)
        {
            return new EditMakePresenter((command.FormBuilder.Form as IMakeView), commandInfo as MakeCommandInfo);
        }

        #endregion
        #endregion
    }
}
