/*
 * A contact person of a customer or supplier.
 */
using System.Windows.Forms;
using Qualetec.ComplextType;
using Qualetec.Windows.Desktop.Controls.Addres;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.Contact;

namespace Qualetec.Windows.Presentation.Contact.Controls
{
    public class ContactControl : FieldControl, IContactControl
    {
        private readonly TextBox _title, _first, _last, _email;
        private readonly PhoneTextBox _phone, _mobile;
        private readonly CheckBox _primary;

        /// <summary>
        /// Each helper takes a caption and returns the input it created. The properties below read
        /// and write those inputs directly, so the control keeps no separate copy of the contact's
        /// values.
        /// </summary>
        public ContactControl()
        {
            _title = TextField("Title");
            _first = TextField("First name");
            _last = TextField("Last name");
            _phone = PhoneBox("Phone");
            _mobile = PhoneBox("Mobile");
            _email = TextField("E-mail");
            _primary = Check("Primary contact");
        }

        public string FirstName { get { return _first.Text; } set { _first.Text = value; } }
        public string LastName { get { return _last.Text; } set { _last.Text = value; } }
        public string Title { get { return _title.Text; } set { _title.Text = value; } }
        /// <summary>
        /// Phone values are not taken from the text. They go through the base class's GetPhone and
        /// SetPhone, in both directions.
        /// </summary>
        public Phone Phone { get { return GetPhone(_phone); } set { SetPhone(_phone, value); } }
        public Phone Mobile { get { return GetPhone(_mobile); } set { SetPhone(_mobile, value); } }
        public string Email { get { return _email.Text; } set { _email.Text = value; } }
        /// <summary>
        /// Only the checkbox state; this control does not compare it with any other contact's flag.
        /// </summary>
        public bool IsPrimary { get { return _primary.Checked; } set { _primary.Checked = value; } }
    }
}
