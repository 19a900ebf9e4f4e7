/*
 * A login: names, user name, password and the active flag.
 */
using System.Windows.Forms;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.User;

namespace Qualetec.Windows.Presentation.User.Controls
{
    /// <summary>
    /// Edit fields for a login: first and last name, user name and password as text boxes, plus an
    /// active check box, each read and written through a matching property.
    /// </summary>
    public class UserControl : FieldControl, IUserControl
    {
        private readonly TextBox _first, _last, _userName, _password;
        private readonly CheckBox _active;

        public UserControl()
        {
            _first = TextField("First name");
            _last = TextField("Last name");
            _userName = TextField("User name");
            _password = TextField("Password");
            // The box masks its characters with the system password character, but the Password
            // property still reads and writes the plain text.
            _password.UseSystemPasswordChar = true;
            _active = Check("Active");
        }

        public string FirstName { get { return _first.Text; } set { _first.Text = value; } }
        public string LastName { get { return _last.Text; } set { _last.Text = value; } }
        public string Password { get { return _password.Text; } set { _password.Text = value; } }
        public string UserName { get { return _userName.Text; } set { _userName.Text = value; } }
        public bool IsActive { get { return _active.Checked; } set { _active.Checked = value; } }

        /// <summary>
        /// Places the cursor in the first-name box.
        /// </summary>
        public void InitialFocus()
        {
            _first.Focus();
        }
    }
}
