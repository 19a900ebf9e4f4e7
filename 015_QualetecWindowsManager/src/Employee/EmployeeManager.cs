/*
 * Connects the employee screens to AutoManager with an EmployeeFormHolder and an
 * EmployeeFormBuilder. Add and edit get presenters over the form's IEmployeeView, and search gets
 * a FindEmployeePresenter. The one-argument add and edit factories forward to the two-argument
 * ones with a null command info.
 */
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.CommandInfos;
using Qualetec.Windows.Builder;
using Qualetec.Windows.Presentation.Employee;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Presenter.Employee;
using Qualetec.Windows.Commands;
using Qualetec.Windows.Presenter;
using Qualetec.Windows.Manager.Contracts;
using Qualetec.Windows.View.Employee;
using Qualetec.Windows.Common.CommandInfos;

namespace Qualetec.Windows.Manager.Employee
{
    public class EmployeeManager : AutoManager, IEmployeeManager
    {
        public EmployeeManager()
            : base(new EmployeeFormHolder())
        {

        }

        protected override Builder.FormBuilder CreateFormBuilder(IFormInformation formInfo, Commands.Command command = null)
        {
            return new EmployeeFormBuilder(formInfo);
        }

        public override Presenter.IPresenter CreateAddPresenter(Commands.Command command)
        {
            // The null info becomes a null EmployeeCommandInfo in AddEmployeePresenter.
            return CreateAddPresenter(command, null);
        }
        public override Presenter.IPresenter CreateAddPresenter(Commands.Command command, CommandInfos.ICommandInfo commandInfo)
        {
            // Needs a non-null command with a FormBuilder. A form that is not an IEmployeeView is
            // passed to the presenter as null.
            return new AddEmployeePresenter(command.FormBuilder.Form as IEmployeeView, commandInfo as EmployeeCommandInfo);
        }
        public override Presenter.IPresenter CreateEditPresenter(Commands.Command command)
        {
            return CreateEditPresenter(command, null);
        }
        public override Presenter.IPresenter CreateEditPresenter(Commands.Command command, CommandInfos.ICommandInfo commandInfo)
        {
            return new EditEmployeePresenter(command.FormBuilder.Form as IEmployeeView, commandInfo as EmployeeCommandInfo);
        }
        public override Presenter.IPresenter CreateSearchPresenter(Commands.Command command, CommandInfos.ICommandInfo commandInfo)
        {
            // Only the view is passed here; the search command info is not handed to
            // FindEmployeePresenter.
            return new FindEmployeePresenter(command.FormBuilder.Form as IFindEmployeeView);
        }
    }
}
