/*
 * Picks the technicians for a work order: the employee list of the find screen, where choosing
 * assigns the selected employees to the job named by the command info through the accounts
 * receivable service, announces the new employee jobs and closes the screen.
 */
using System;
using System.Linq;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Observer;
using Qualetec.Observer.EventArgs;
using Qualetec.Observer.EventNotification;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.View.Employee;

namespace Qualetec.Windows.Presenter.Employee
{
    public class AssignEmployeePresenter : FindEmployeePresenter
    {
        /// <summary>
        /// Supplies the JobId for both the assignment request and every EmployeeJob announced
        /// afterwards.
        /// </summary>
        private readonly EmployeeJobCommandInfo _commandInfo;

        public AssignEmployeePresenter(IFindEmployeeView view, EmployeeJobCommandInfo commandInfo)
            : base(view)
        {
            _commandInfo = commandInfo;
        }

        public override void PreparePresenter()
        {
            // The base setup runs first, so the settings below overwrite any it made.
            base.PreparePresenter();
            ViewTextHeaderName = "Assign Employee";
            View.DisplayAdd = false;
            View.DisplayEdit = false;
            View.DisplayDelete = false;
            View.DisplaySelect = true;
            View.AllowSelect = true;
            View.AllowAcceptButton = true;
        }

        protected override void OnSelectEmployee()
        {
            var employees = View.EmployeeGrid.SelectedEmployees;
            // With nothing selected, there is no service call and no event, and the form stays
            // open.
            if (employees == null || employees.Length == 0)
                return;

            var response = Agent.AccountReceivableService.AssignEmployee(new AssignEmployeeRequest
            {
                JobId = _commandInfo.JobId,
                EmployeeIds = employees.Select(e => e.Id).ToArray()
            });
            // On failure, a warning is shown, no event is published and the form stays open for
            // another try.
            if (!response.Success)
            {
                ApplicationManager.MessageShowWarning(response.Message, "Unable to assign employee");
                return;
            }

            // The jobs are built on the client from the selection, each with a fresh Guid.
            // EmployeeName joins first and last name with a space, so "A" and "B" give "A B".
            var jobs = employees.Select(e => new EmployeeJob
            {
                Id = Guid.NewGuid(),
                EmployeeId = e.Id,
                JobId = _commandInfo.JobId,
                EmployeeName = string.Format("{0} {1}", e.FirstName, e.LastName)
            }).ToArray();
            // The whole batch goes out as Added in one publish, before the form closes.
            ObserverHelper.GetEvent<RecordChangedEvent<EmployeeJob>>().Publish(new RecordChangedEventArgs<EmployeeJob>(jobs, RecordState.Added));
            View.CloseForm();
        }
    }
}
