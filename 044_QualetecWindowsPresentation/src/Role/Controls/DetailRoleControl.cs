/*
 * A role: name, description and the active flag.
 */
using System.Windows.Forms;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.Role;

namespace Qualetec.Windows.Presentation.Role.Controls
{
    /// <summary>
    /// Edits a role's name, description and active flag as three base-built fields, read and
    /// written by the presenter through IDetailRoleControl.
    /// </summary>
    public class DetailRoleControl : FieldControl, IDetailRoleControl
    {
        private readonly TextBox _name, _description;
        private readonly CheckBox _active;

        public DetailRoleControl()
        {
            _name = TextField("Role");
            _description = TextField("Description");
            _active = Check("Active");
        }

        public string RoleName { get { return _name.Text; } set { _name.Text = value; } }
        public string Description { get { return _description.Text; } set { _description.Text = value; } }
        public bool IsActive { get { return _active.Checked; } set { _active.Checked = value; } }
        /// <summary>
        /// One switch locks or unlocks all three fields: the text boxes go read-only and the check
        /// box is disabled, because a CheckBox has no read-only mode.
        /// </summary>
        public bool AllowEdit { set { _name.ReadOnly = _description.ReadOnly = !value; _active.Enabled = value; } }

        public void InitialFocus()
        {
            _name.Focus();
        }
    }
}
