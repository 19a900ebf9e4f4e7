/*
 * Drives the edit-employee screen. The record is loaded before binding starts. The service's
 * UpdateEmployee call saves it, and a warning is shown if that fails. After a save, observers are
 * told the record was modified and the title is rebuilt from the saved name and code.
 */
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.View.Employee;
using Qualetec.Windows.Interfaces;

namespace Qualetec.Windows.Presenter.Employee
{
    public class EditEmployeePresenter : EmployeePresenter
    {
        public EditEmployeePresenter(IEmployeeView view, EmployeeCommandInfo commandInfo)
            :base(view, commandInfo)
        {
        }

        protected override void InitializeData()
        {
            // The record is loaded first so base.InitializeData and InitializeEmployee both work
            // on it.
            this.Employee = this.GetEmployee();

            try
            {
                this.View.BeginDataBinding();
                base.InitializeData();
                InitializeEmployee();
            }
            finally
            {
                // Data binding always ends, even if loading or initialising throws, so the view is
                // not left in binding mode.
                this.View.EndDataBinding();
            }
        }

        protected override bool Execute()
        {
            var response = Agent.AccountReceivableService.UpdateEmployee(new UpdateEmployeeRequest
            {
                Employees = new Qualetec.DorlaBex.Service.Common.DTO.Employee[] { this.Employee }
            });

            if (!response.Success)
            {
                ApplicationManager.MessageShowWarning(response.Message, "Unable to update employee");
            }

            return response.Success;
        }

        protected override void OnSaved()
        {
            base.OnSaved();
            NotifyChanged(Observer.RecordState.Modified);
            // The name or code may have changed, so the title is rebuilt from the saved values.
            SetTitle();
        }

        protected override void SetTitle()
        {
            // The title shows the full name followed by the employee code in parentheses.
            this.View.Title = string.Format("Edit Employee -- {0} ({1})", this.Employee.FullName, this.Employee.EmployeeCode);
        }
    }
}
