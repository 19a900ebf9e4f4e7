/*
 * Base class for the employee add and edit screens, holding one Employee record and moving it
 * between the view and the accounts receivable service. InitializeEmployee copies the record into
 * the view's Employee and AdditionalInfo panels, and ProcessDataTobeSaved copies the panels back
 * into the same object. GetEmployee loads the record named by View.UniqueId. NotifyChanged
 * publishes a RecordChangedEvent<Employee> carrying it. A subclass must assign Employee before
 * calling either copy method, since both read or write its properties.
 */
using System.Linq;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Observer;
using Qualetec.Observer.EventArgs;
using Qualetec.Observer.EventNotification;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.View.Employee;

namespace Qualetec.Windows.Presenter.Employee
{
    using Employee = Qualetec.DorlaBex.Service.Common.DTO.Employee;

    public abstract class EmployeePresenter : ModePresenter<IEmployeeView>
    {
        /// <summary>
        /// Only exposed to subclasses through CommandInfo; nothing here reads it.
        /// </summary>
        private EmployeeCommandInfo commandInfo;

        protected EmployeePresenter(IEmployeeView view, EmployeeCommandInfo commandInfo) : base(view)
        {
            this.commandInfo = commandInfo;
        }

        /// <summary>
        /// Null until a subclass assigns it, for example from GetEmployee; the copy methods would
        /// throw NullReferenceException on a null record.
        /// </summary>
        protected Employee Employee { get; set; }

        protected EmployeeCommandInfo CommandInfo
        {
            get { return commandInfo; }
        }

        /// <summary>
        /// Writes the view's values into the existing Employee instance rather than a new one, so
        /// the object NotifyChanged later publishes carries the edits. This is a field-for-field
        /// mirror of InitializeEmployee, so a field added to one must be added to the other.
        /// </summary>
        protected override void ProcessDataTobeSaved()
        {
            Employee.EmployeeCode = View.Employee.EmployeeCode;
            Employee.FirstName = View.Employee.FirstName;
            Employee.LastName = View.Employee.LastName;
            Employee.Email = View.Employee.Email;
            Employee.Mobile = View.Employee.Mobile;
            Employee.PhoneHome = View.Employee.PhoneHome;
            Employee.PhysicalAddress = View.Employee.PhysicalAddress;
            Employee.BirthDate = View.AdditionalInfo.BirthDate;
            Employee.DateHired = View.AdditionalInfo.DateHired;
            Employee.LastReviewDate = View.AdditionalInfo.LastReviewDate;
            Employee.Gender = View.AdditionalInfo.Gender;
            Employee.IsActive = View.AdditionalInfo.IsActive;
        }

        protected void InitializeEmployee()
        {
            View.Employee.EmployeeCode = Employee.EmployeeCode;
            View.Employee.FirstName = Employee.FirstName;
            View.Employee.LastName = Employee.LastName;
            View.Employee.Email = Employee.Email;
            View.Employee.Mobile = Employee.Mobile;
            View.Employee.PhoneHome = Employee.PhoneHome;
            View.Employee.PhysicalAddress = Employee.PhysicalAddress;
            View.AdditionalInfo.BirthDate = Employee.BirthDate;
            View.AdditionalInfo.DateHired = Employee.DateHired;
            View.AdditionalInfo.LastReviewDate = Employee.LastReviewDate;
            View.AdditionalInfo.Gender = Employee.Gender;
            View.AdditionalInfo.IsActive = Employee.IsActive;
        }

        /// <summary>
        /// Returns null in two cases: after a warning when the call fails, and silently when the
        /// response holds no employee. Callers must check for null before using the result.
        /// </summary>
        protected Employee GetEmployee()
        {
            var response = Agent.AccountReceivableService.FindEmployee(new FindEmployeeRequest
            {
                EmployeeId = View.UniqueId
            });
            if (!response.Success)
            {
                ApplicationManager.MessageShowWarning(response.Message, "Unable to load employee");
                return null;
            }
            return response.Employees.FirstOrDefault();
        }

        /// <summary>
        /// Wraps the single record in a one-element array; recordState tells subscribers whether it
        /// was added, changed or deleted.
        /// </summary>
        protected void NotifyChanged(RecordState recordState)
        {
            ObserverHelper.GetEvent<RecordChangedEvent<Employee>>().Publish(
                new RecordChangedEventArgs<Employee>(new[] { Employee }, recordState));
        }
    }
}
