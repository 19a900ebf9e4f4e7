/*
 * The employee's details: code, names, e-mail, phones and address.
 */
using System.Windows.Forms;
using Qualetec.ComplextType;
using Qualetec.Windows.Desktop.Controls.Addres;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.Employee;

namespace Qualetec.Windows.Presentation.Employee.Controls
{
    /// <summary>
    /// Builds text, phone and address fields on the base field layout and maps each to a view
    /// property. Phones convert through the base GetPhone and SetPhone helpers, and the address
    /// through GetAddress and SetAddress. Setup passes on to the address box, and EmployeeForm
    /// calls it from PrepareView before the base preparation.
    /// </summary>
    public class EmployeeControl : FieldControl, IEmployeeControl
    {
        private readonly TextBox _code, _first, _last, _email;
        private readonly PhoneTextBox _mobile, _home;
        private readonly AddressControl _address;

        public EmployeeControl()
        {
            _code = TextField("Code");
            _first = TextField("First name");
            _last = TextField("Last name");
            _email = TextField("E-mail");
            _mobile = PhoneBox("Mobile");
            _home = PhoneBox("Phone (home)");
            _address = AddressBox("Address");
        }

        public string EmployeeCode { get { return _code.Text; } set { _code.Text = value; } }
        public string FirstName { get { return _first.Text; } set { _first.Text = value; } }
        public string LastName { get { return _last.Text; } set { _last.Text = value; } }
        public string Email { get { return _email.Text; } set { _email.Text = value; } }
        public Phone Mobile { get { return GetPhone(_mobile); } set { SetPhone(_mobile, value); } }
        public Phone PhoneHome { get { return GetPhone(_home); } set { SetPhone(_home, value); } }
        public Address PhysicalAddress { get { return GetAddress(_address); } set { SetAddress(_address, value); } }

        public void Setup()
        {
            _address.Setup();
        }

        /// <summary>
        /// Focus goes to the first name, not to the code field laid out above it.
        /// </summary>
        public void InitialFocus()
        {
            _first.Focus();
        }
    }
}
