/*
 * Binds the employee job screen to AutoManager with an EmployeeJobFormHolder, reusing
 * EmployeeFormBuilder for the form. Search commands are routed to CreateAssignEmployeePresenter,
 * which builds an AssignEmployeePresenter.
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

namespace Qualetec.Windows.Manager.EmployeeJob
{
    public class EmployeeJobManager : AutoManager, IEmployeeJobManager
    {
        public EmployeeJobManager()
            : base(new EmployeeJobFormHolder())
        {

        }

        protected override Builder.FormBuilder CreateFormBuilder(IFormInformation formInfo, Commands.Command command = null)
        {
            // EmployeeFormBuilder is shared with EmployeeManager, and the form it builds is cast
            // to IFindEmployeeView below.
            return new EmployeeFormBuilder(formInfo);
        }

        public override IPresenter CreateSearchPresenter(Command command, ICommandInfo commandInfo)
        {
            return CreateAssignEmployeePresenter(command, commandInfo);
        }

        public IPresenter CreateAssignEmployeePresenter(Command command, ICommandInfo commandInfo)
        {
            // If the form is not an IFindEmployeeView, or the info is not an
            // EmployeeJobCommandInfo, the presenter receives null for that argument.
            return new AssignEmployeePresenter(command.FormBuilder.Form as IFindEmployeeView, commandInfo as EmployeeJobCommandInfo);
        }
    }
}
