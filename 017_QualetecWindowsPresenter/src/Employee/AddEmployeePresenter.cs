/*
 * Drives the add-employee screen. On load it binds the view's data and moves focus to the first
 * field. Before saving it starts from a fresh record, and base processing then works on that
 * record. The record goes to the service's AddEmployee call; on success the returned copy replaces
 * the local one. After the save, subscribers to Executed receive its Id and observers are told a
 * record was added.
 */
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.View.Employee;
using System.Linq;

namespace Qualetec.Windows.Presenter.Employee
{
    public class AddEmployeePresenter : EmployeePresenter
    {
        public override event ExecuteItemHandler Executed;

        public AddEmployeePresenter(IEmployeeView view, EmployeeCommandInfo commandInfo)
            : base(view, commandInfo)
        {
        }

        protected override void InitializeData()
        {
            this.View.BeginDataBinding();
            base.InitializeData();
            this.View.EndDataBinding();
            this.View.Employee.InitialFocus();
        }

        protected override void ProcessDataTobeSaved()
        {
            // This must be assigned before base.ProcessDataTobeSaved runs, so the base step works
            // on the new record and not on a previous one.
            this.Employee = Qualetec.DorlaBex.Service.Common.DTO.Employee.CreateNew();
            base.ProcessDataTobeSaved();
        }

        protected override bool Execute()
        {
            var response = Agent.AccountReceivableService.AddEmployee(new AddEmployeeRequest
            {
                Employees = new Qualetec.DorlaBex.Service.Common.DTO.Employee[] { this.Employee }
            });

            if (!response.Success)
            {
                ApplicationManager.MessageShowWarning(response.Message, "Unable to add employee");
            }
            else
            {
                // The service's copy replaces the local record, so the Id that OnSaved passes on
                // is the one the service returned.
                this.Employee = response.AddedEmployees.FirstOrDefault();
            }

            return response.Success;
        }

        protected override void OnSaved()
        {
            // The event is raised only when something has subscribed to it.
            if (Executed != null)
            {
                Executed(this.Employee.Id);
            }

            // This runs after Executed, so subscribers to the event receive the Id before
            // observers get the Added notice.
            NotifyChanged(Observer.RecordState.Added);
        }

        protected override void SetTitle()
        {
            this.View.Title = "Add Employee";
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
    }
}
