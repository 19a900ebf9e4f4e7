/*
 * An insurance company's details.
 */
using System.Windows.Forms;
using Qualetec.ComplextType;
using Qualetec.Windows.Desktop.Controls.Addres;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.Insurance;

namespace Qualetec.Windows.Presentation.Insurance.Controls
{
    /// <summary>
    /// Each company detail is a view property; text values pass through their boxes unchanged,
    /// while phones and the address are converted by the base class's GetPhone/SetPhone and
    /// GetAddress/SetAddress helpers.
    /// </summary>
    public class InsuranceCompanyControl : FieldControl, IInsuranceCompanyControl
    {
        private readonly TextBox _code, _name, _email, _website;
        private readonly PhoneTextBox _work, _mobile, _fax;
        private readonly AddressControl _address;
        private readonly CheckBox _discontinued;

        public InsuranceCompanyControl()
        {
            _code = TextField("Code");
            _name = TextField("Company name");
            _work = PhoneBox("Phone");
            _mobile = PhoneBox("Mobile");
            _fax = PhoneBox("Fax");
            _email = TextField("E-mail");
            _website = TextField("Website");
            _address = AddressBox("Address");
            _discontinued = Check("Discontinued");
        }

        public string CompanyCode { get { return _code.Text; } set { _code.Text = value; } }
        public string CompanyName { get { return _name.Text; } set { _name.Text = value; } }
        /// <summary>
        /// PhoneWork, Mobile and Fax each map to their own phone box; what reads back after a set
        /// depends on how SetPhone and GetPhone convert the value.
        /// </summary>
        public Phone PhoneWork { get { return GetPhone(_work); } set { SetPhone(_work, value); } }
        public Phone Mobile { get { return GetPhone(_mobile); } set { SetPhone(_mobile, value); } }
        public Phone Fax { get { return GetPhone(_fax); } set { SetPhone(_fax, value); } }
        public string Email { get { return _email.Text; } set { _email.Text = value; } }
        public string Website { get { return _website.Text; } set { _website.Text = value; } }
        /// <summary>
        /// Address goes through the address box, which must have been set up first; see Setup.
        /// </summary>
        public Address Address { get { return GetAddress(_address); } set { SetAddress(_address, value); } }
        public bool Discontinued { get { return _discontinued.Checked; } set { _discontinued.Checked = value; } }

        /// <summary>
        /// Only the address box needs preparing; InsuranceCompanyForm.PrepareView calls this ahead
        /// of its base preparation.
        /// </summary>
        public void Setup()
        {
            _address.Setup();
        }

        /// <summary>
        /// Focus goes to the company name, not to the code field that comes first.
        /// </summary>
        public void InitialFocus()
        {
            _name.Focus();
        }
    }
}
