/*
 * Builder of the employee screens: the find form when searching or picking, else the
 * add/edit form.
 */
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Forms;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Presentation.Employee.Forms;

namespace Qualetec.Windows.Presentation.Employee
{
    /// <summary>
    /// Picks the form from the form information. A search or select type, or a search or select
    /// mode, gives FindEmployeeForm; any other combination gives EmployeeForm. Form is set before
    /// it is returned.
    /// </summary>
    public class EmployeeFormBuilder : AutoFormBuilder
    {
        public EmployeeFormBuilder(IFormInformation formInfo) : base(formInfo)
        {
        }

        protected override QualetecForm CreateForm()
        {
            var info = FormInformation;
            // Either the type or the mode is enough: an edit-type form opened in select mode still
            // gets the find form.
            if (info.FormType == FormType.Search || info.FormType == FormType.Select || info.FormMode == FormMode.Search || info.FormMode == FormMode.Select)
                Form = new FindEmployeeForm();
            else
                Form = new EmployeeForm();
            return Form;
        }
    }
}
