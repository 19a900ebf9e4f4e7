/*
 * Employee job form holder: supplies a fixed GUID to the base and sets the form's display name.
 */
using System;
using Qualetec.Windows.Common;
using Qualetec.Windows.Common.Manager;

namespace Qualetec.Windows.Manager.EmployeeJob
{
    public class EmployeeJobFormHolder : FormHolder
    {
        public EmployeeJobFormHolder()
            : base(new Guid("A97B3D84-8699-44CA-B107-D53186571C24"))
        {
            FormName = "EmpployeeJob";
        }
    }
}
