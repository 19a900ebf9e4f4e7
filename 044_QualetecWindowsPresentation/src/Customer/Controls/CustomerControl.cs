/*
 * The customer's details: code, name, e-mail, phones, addresses, primary contact (one of the
 * customer's own contacts) and the active flag.
 */
using System;
using System.Windows.Forms;
using Qualetec.ComplextType;
using Qualetec.Windows.Desktop.Controls.Addres;
using Qualetec.Windows.Desktop.Controls.Contact;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.Customer;

namespace Qualetec.Windows.Presentation.Customer.Controls
{
    /// <summary>
    /// Edits a customer's details. It also lets the presenter mark certain fields as mandatory by
    /// colouring them and restrict the primary contact to the customer's own contacts.
    /// </summary>
    public class CustomerControl : FieldControl, ICustomerControl
    {
        private readonly TextBox _code, _name, _email, _website;
        private readonly PhoneTextBox _fax, _mobile, _home, _work;
        private readonly AddressControl _physical, _postal;
        private readonly ContactsCombo _contact;
        private readonly CheckBox _active;

        public CustomerControl()
        {
            _code = TextField("Code");
            _name = TextField("Name");
            _email = TextField("E-mail");
            _home = PhoneBox("Phone (home)");
            _work = PhoneBox("Phone (work)");
            _mobile = PhoneBox("Mobile");
            _fax = PhoneBox("Fax");
            _website = TextField("Website");
            _physical = AddressBox("Physical address");
            _postal = AddressBox("Postal address");
            // The contact list is tied to customers; its owner id comes from the Id setter.
            _contact = Field("Primary contact", new ContactsCombo { OwnerType = TordeMex.EntityType.Customer });
            _active = Check("Active");
        }

        public string CustomerCode { get { return _code.Text; } set { _code.Text = value; } }
        public string CustomerName { get { return _name.Text; } set { _name.Text = value; } }
        public string Email { get { return _email.Text; } set { _email.Text = value; } }
        public Phone Fax { get { return GetPhone(_fax); } set { SetPhone(_fax, value); } }
        public Phone Mobile { get { return GetPhone(_mobile); } set { SetPhone(_mobile, value); } }
        public Phone PhoneHome { get { return GetPhone(_home); } set { SetPhone(_home, value); } }
        public Phone PhoneWork { get { return GetPhone(_work); } set { SetPhone(_work, value); } }
        public Address PhysicalAddress { get { return GetAddress(_physical); } set { SetAddress(_physical, value); } }
        public Address PostalAddress { get { return GetAddress(_postal); } set { SetAddress(_postal, value); } }

        public Guid? PrimaryContactId
        {
            // Guid.Empty inside the combo stands for no contact and is exposed as null; null is
            // written back as Guid.Empty.
            get { return _contact.ContactId == Guid.Empty ? (Guid?)null : _contact.ContactId; }
            set { _contact.ContactId = value ?? Guid.Empty; }
        }

        public string Website { get { return _website.Text; } set { _website.Text = value; } }
        public bool IsActive { get { return _active.Checked; } set { _active.Checked = value; } }
        /// <summary>
        /// The mandatory flags only change the background colour, light yellow when set, and check
        /// nothing. Text boxes return to Window and the address and phone boxes to Control.
        /// </summary>
        public bool CustomerCodeMandatory { set { _code.BackColor = value ? System.Drawing.Color.LightYellow : System.Drawing.SystemColors.Window; } }
        public bool AddressRequired { set { _physical.BackColor = value ? System.Drawing.Color.LightYellow : System.Drawing.SystemColors.Control; } }
        public bool AllowEditPrimaryContact { set { _contact.Enabled = value; } }
        public bool EmailAddressMandatory { set { _email.BackColor = value ? System.Drawing.Color.LightYellow : System.Drawing.SystemColors.Window; } }
        public bool MobileNumberMandatory { set { _mobile.BackColor = value ? System.Drawing.Color.LightYellow : System.Drawing.SystemColors.Control; } }
        /// <summary>
        /// Write-only. The customer's id is passed only to the contact combo as its owner.
        /// </summary>
        public Guid Id { set { _contact.OwnerId = value; } }

        /// <summary>
        /// Sets up the contact combo first, then the physical and postal address boxes.
        /// </summary>
        public void Setup()
        {
            _contact.Setup();
            _physical.Setup();
            _postal.Setup();
        }

        /// <summary>
        /// Initial focus goes to the name box, not the code box.
        /// </summary>
        public void InitialFocus()
        {
            _name.Focus();
        }
    }
}
