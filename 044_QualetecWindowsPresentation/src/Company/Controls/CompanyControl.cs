/*
 * The workshop company's details: name, address, phones, e-mail, GST and registration numbers,
 * tax type and rate.
 */
using System.Windows.Forms;
using Qualetec.ComplextType;
using Qualetec.Windows.Desktop.Controls.Addres;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.Company;

namespace Qualetec.Windows.Presentation.Company.Controls
{
    public class CompanyControl : FieldControl, ICompanyControl
    {
        private readonly TextBox _name, _email, _gst, _reg, _taxType;
        private readonly AddressControl _address;
        private readonly PhoneTextBox _phone, _fax;
        private readonly NumericUpDown _taxRate;

        /// <summary>
        /// Rows appear in the order of these calls, and each property below maps to exactly one
        /// row.
        /// </summary>
        public CompanyControl()
        {
            _name = TextField("Company name");
            // AddressBox fixes this row at 195 pixels and hooks the edits of the address's parts.
            _address = AddressBox("Address");
            _phone = PhoneBox("Phone");
            _fax = PhoneBox("Fax");
            _email = TextField("E-mail");
            _gst = TextField("GST number");
            _reg = TextField("Registration number");
            _taxType = TextField("Tax type");
            // Four decimal places for the rate, instead of the default two.
            _taxRate = Number("Tax rate", 4);
        }

        public string CompanyName { get { return _name.Text; } set { _name.Text = value; } }
        /// <summary>
        /// Each getter builds a new Address or Phone from the inputs; the setters accept null to
        /// clear the inputs.
        /// </summary>
        public Address Address { get { return GetAddress(_address); } set { SetAddress(_address, value); } }
        public Phone PhoneNumber { get { return GetPhone(_phone); } set { SetPhone(_phone, value); } }
        public Phone Fax { get { return GetPhone(_fax); } set { SetPhone(_fax, value); } }
        public string EmailAddress { get { return _email.Text; } set { _email.Text = value; } }
        public string GstNumber { get { return _gst.Text; } set { _gst.Text = value; } }
        public string CompanyRegNumber { get { return _reg.Text; } set { _reg.Text = value; } }
        public string TaxType { get { return _taxType.Text; } set { _taxType.Text = value; } }
        /// <summary>
        /// Any decimal is accepted, because Number sets the full decimal range.
        /// </summary>
        public decimal TaxRate { get { return _taxRate.Value; } set { _taxRate.Value = value; } }

        /// <summary>
        /// Only the address control needs preparing; Setup passes straight on to it.
        /// </summary>
        public void Setup()
        {
            _address.Setup();
        }
    }
}
