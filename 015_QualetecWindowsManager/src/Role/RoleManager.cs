/*
 * Connects the Role form to AutoManager. RoleFormHolder supplies identity and privilege checks,
 * and RoleFormBuilder builds the form. The presenter factories wrap command.FormBuilder.Form as an
 * IRoleView, or as an IFindRoleView for search.
 */
using Qualetec.Windows.Builder;
using Qualetec.Windows.Commands;
using Qualetec.Windows.CommandInfos;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Manager.Contracts;
using Qualetec.Windows.Presentation.Role;
using Qualetec.Windows.Presenter;
using Qualetec.Windows.Presenter.Role;
using Qualetec.Windows.View.Role;
using Qualetec.Windows.Common.CommandInfos;

namespace Qualetec.Windows.Manager.Role
{
    public class RoleManager : AutoManager, IRoleManager
    {
        public RoleManager()
            : base(new RoleFormHolder())
        {
        }

        protected override FormBuilder CreateFormBuilder(IFormInformation formInfo, Command command = null)
        {
            return new RoleFormBuilder(formInfo);
        }

        public override IPresenter CreateAddPresenter(Command command)
        {
            return CreateAddPresenter(command, null);
        }

        /// <summary>
        /// The command info is not passed to the role presenters, so both overloads of each factory
        /// yield the same presenter for the same command.
        /// </summary>
        public override IPresenter CreateAddPresenter(Command command, ICommandInfo commandInfo)
        {
            return new AddRolePresenter(command.FormBuilder.Form as IRoleView);
        }

        public override IPresenter CreateEditPresenter(Command command)
        {
            return CreateEditPresenter(command, null);
        }

        public override IPresenter CreateEditPresenter(Command command, ICommandInfo commandInfo)
        {
            return new EditRolePresenter(command.FormBuilder.Form as IRoleView);
        }

        public override IPresenter CreateSearchPresenter(Command command, ICommandInfo commandInfo)
        {
            // Search needs the separate find view; a form of another type reaches the presenter as
            // null.
            return new FindRolePresenter(command.FormBuilder.Form as IFindRoleView);
        }
    }
}
