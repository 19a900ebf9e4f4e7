/*
 * Employee form holder: a fixed GUID, the name "Employee", and add, edit and delete checks. Each
 * check requires the base check and then the AddEmployee, EditEmployee or DeleteEmployee privilege
 * from the application session.
 */
using System;
using Qualetec.Windows.Common;
using Qualetec.Windows.Common.Manager;

namespace Qualetec.Windows.Manager.Employee
{
    public class EmployeeFormHolder : FormHolder
    {
        public EmployeeFormHolder()
            : base(new Guid("8c072f3a-7437-46a2-af73-464418a3b6fc"))
        {
            FormName = "Employee";
        }

        public override bool IsOkToShowAddForm()
        {
            bool isOKToShow = base.IsOkToShowAddForm();

            // The privilege is asked for only after the base check passes. A base false gives
            // false, and a base true gives whatever the session reports.
            if (isOKToShow)
            {
                isOKToShow = ApplicationSession.UserHasPrivilege(TordeMex.Privilege.AddEmployee);
            }

            return isOKToShow;
        }
        public override bool IsOkToShowEditForm(Guid key)
        {
            // The key reaches only the base check, so the privilege test ignores which employee
            // record is edited.
            bool isOKToShow = base.IsOkToShowEditForm(key);

            if (isOKToShow)
            {
                isOKToShow = ApplicationSession.UserHasPrivilege(TordeMex.Privilege.EditEmployee);
            }

            return isOKToShow;
        }
        public override bool IsOkToShowDeleteForm(Guid key)
        {
            bool isOKToShow = base.IsOkToShowDeleteForm(key);

            if (isOKToShow)
            {
                isOKToShow = ApplicationSession.UserHasPrivilege(TordeMex.Privilege.DeleteEmployee);
            }

            return isOKToShow;
        }
    }
}
