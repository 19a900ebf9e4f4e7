/*
 * Add/edit employee.
 */
using Qualetec.Windows.Common.Attributes;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.Presentation.Employee.Controls;
using Qualetec.Windows.View.Employee;

namespace Qualetec.Windows.Presentation.Employee.Forms
{
    /// <summary>
    /// Has two pages, employee details and additional info, and each is handed to the presenter
    /// through its view interface.
    /// </summary>
    [AutoFormSettings(Title = "Employee", FormBuilder = typeof(EmployeeFormBuilder))]
    public class EmployeeForm : ModeForm, IEmployeeView
    {
        private readonly EmployeeControl _employee;
        private readonly EmployeeAdditionalInfoControl _additionalInfo;

        public EmployeeForm()
        {
            _employee = Part("Employee", new EmployeeControl());
            _additionalInfo = Part("Additional info", new EmployeeAdditionalInfoControl());
        }

        public IEmployeeControl Employee { get { return _employee; } }
        public IEmployeeAdditionalInfoControl AdditionalInfo { get { return _additionalInfo; } }

        public override void PrepareView()
        {
            // Readies the address box before the base preparation runs.
            _employee.Setup();
            base.PrepareView();
        }
    }
}
