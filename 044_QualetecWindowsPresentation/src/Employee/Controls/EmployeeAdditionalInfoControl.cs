/*
 * The employee's dates, gender and active flag.
 */
using System;
using System.Windows.Forms;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.Employee;

namespace Qualetec.Windows.Presentation.Employee.Controls
{
    /// <summary>
    /// Lays out three date pickers, a gender drop-down filled from the TordeMex.Gender values and
    /// an active check box, and maps each to a view property. The date properties go through the
    /// base GetDate and SetDate helpers.
    /// </summary>
    public class EmployeeAdditionalInfoControl : FieldControl, IEmployeeAdditionalInfoControl
    {
        private readonly DateTimePicker _birth, _hired, _review;
        private readonly ComboBox _gender;
        private readonly CheckBox _active;

        public EmployeeAdditionalInfoControl()
        {
            _birth = Date("Birth date");
            _hired = Date("Date hired");
            _review = Date("Last review");
            _gender = Combo("Gender", EnumItems(typeof(TordeMex.Gender)));
            _active = Check("Active");
            _active.Checked = true;   // the add screen shows no new employee's values, and a new employee is active
        }

        public DateTime? BirthDate { get { return GetDate(_birth); } set { SetDate(_birth, value); } }
        public DateTime? DateHired { get { return GetDate(_hired); } set { SetDate(_hired, value); } }
        public DateTime? LastReviewDate { get { return GetDate(_review); } set { SetDate(_review, value); } }
        /// <summary>
        /// Falls back to 0 when nothing is selected or the selected value is not a boxed int, for
        /// example before any item is chosen.
        /// </summary>
        public int Gender { get { return _gender.SelectedValue as int? ?? 0; } set { _gender.SelectedValue = value; } }
        public bool IsActive { get { return _active.Checked; } set { _active.Checked = value; } }
    }
}
