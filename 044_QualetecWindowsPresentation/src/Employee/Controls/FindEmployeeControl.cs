/*
 * The employee search criteria; Search is raised by its button.
 */
using System;
using System.Windows.Forms;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.Employee;

namespace Qualetec.Windows.Presentation.Employee.Controls
{
    /// <summary>
    /// Lays out code, name and include-inactive criteria on the base field layout, plus a button
    /// whose click raises Search with this control as sender.
    /// </summary>
    public class FindEmployeeControl : FieldControl, IFindEmployeeControl
    {
        private readonly TextBox _code, _name;
        private readonly CheckBox _inactive;

        public FindEmployeeControl()
        {
            _code = TextField("Code");
            _name = TextField("Name");
            _inactive = Check("Include inactive");
            var search = Field("", new Button { Text = "&Search" });
            search.Click += (s, e) => { if (Search != null) Search(this, e); };
            Height = 120;
        }

        public event EventHandler Search;

        public string EmployeeCode { get { return _code.Text; } set { _code.Text = value; } }
        public string EmployeeName { get { return _name.Text; } set { _name.Text = value; } }
        /// <summary>
        /// The check box has two states, so the getter never yields null, and setting null stores
        /// an unchecked box.
        /// </summary>
        public bool? IncludeInActive { get { return _inactive.Checked; } set { _inactive.Checked = value ?? false; } }
    }
}
