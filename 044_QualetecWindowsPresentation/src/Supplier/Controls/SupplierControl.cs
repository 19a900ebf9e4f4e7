/*
 * The supplier's details: code, name, address, phones, primary contact (one of the supplier's own
 * contacts), account number and since-date.
 */
using System;
using System.Windows.Forms;
using Qualetec.ComplextType;
using Qualetec.Windows.Desktop.Controls.Addres;
using Qualetec.Windows.Desktop.Controls.Contact;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.Supplier;

namespace Qualetec.Windows.Presentation.Supplier.Controls
{
    /// <summary>
    /// Edits a supplier's details. Most properties pass text straight to a box, while the phone,
    /// address and date helpers come from FieldControl. Several properties turn an empty control
    /// value into null: Guid.Empty for the primary contact, an unchecked date picker for the
    /// since-date, and 0 for the specialist number. Setup loads the contact combo and the address
    /// box. Id only tells the contact combo whose contacts to offer, and it has no getter.
    /// </summary>
    public class SupplierControl : FieldControl, ISupplierControl
    {
        private readonly TextBox _code, _name, _email, _website, _account;
        private readonly PhoneTextBox _work, _mobile, _fax;
        private readonly AddressControl _address;
        private readonly ContactsCombo _contact;
        private readonly CheckBox _active;
        private readonly DateTimePicker _since;
        private readonly NumericUpDown _specialist;

        public SupplierControl()
        {
            _code = TextField("Code");
            _name = TextField("Company name");
            _address = AddressBox("Address");
            _work = PhoneBox("Phone");
            _mobile = PhoneBox("Mobile");
            _fax = PhoneBox("Fax");
            _email = TextField("E-mail");
            _website = TextField("Website");
            // OwnerType Supplier together with OwnerId from Id limits the combo to that supplier's
            // contacts.
            _contact = Field("Primary contact", new ContactsCombo { OwnerType = TordeMex.EntityType.Supplier });
            _account = TextField("Account number");
            _since = Date("Supplier since");
            _specialist = Number("Specialist", 0);
            _active = Check("Active");
            _active.Checked = true;   // the add screen shows no new supplier's values, and a new supplier is active
        }

        /// <summary>
        /// Write-only: it sets the contact combo's owner, not a value saved with the supplier.
        /// </summary>
        public Guid Id { set { _contact.OwnerId = value; } }
        public string SupplierCode { get { return _code.Text; } set { _code.Text = value; } }
        public string CompanyName { get { return _name.Text; } set { _name.Text = value; } }
        public Address Address { get { return GetAddress(_address); } set { SetAddress(_address, value); } }
        public Phone WorkPhone { get { return GetPhone(_work); } set { SetPhone(_work, value); } }
        public Phone Mobile { get { return GetPhone(_mobile); } set { SetPhone(_mobile, value); } }
        public Phone Fax { get { return GetPhone(_fax); } set { SetPhone(_fax, value); } }
        public string Email { get { return _email.Text; } set { _email.Text = value; } }
        public string WebSite { get { return _website.Text; } set { _website.Text = value; } }

        public Guid? PrimaryContactId
        {
            // Guid.Empty means no contact chosen and reads back as null. Setting null stores
            // Guid.Empty again.
            get { return _contact.ContactId == Guid.Empty ? (Guid?)null : _contact.ContactId; }
            set { _contact.ContactId = value ?? Guid.Empty; }
        }

        public string AccountNumber { get { return _account.Text; } set { _account.Text = value; } }
        public bool IsActive { get { return _active.Checked; } set { _active.Checked = value; } }
        /// <summary>
        /// The getter keeps only the date part, so a picked 14:30 on a day reads as midnight of
        /// that day. Setting null unchecks the picker and leaves its old Value in place.
        /// </summary>
        public DateTime? SupplierSince { get { return _since.Checked ? _since.Value.Date : (DateTime?)null; } set { _since.Checked = value.HasValue; if (value.HasValue) _since.Value = value.Value; } }
        public bool AllowEditPrimaryContact { set { _contact.Enabled = value; } }
        /// <summary>
        /// Only a visual cue: a light yellow background when required, the system control colour
        /// otherwise. Nothing here checks the address.
        /// </summary>
        public bool AddressRequired { set { _address.BackColor = value ? System.Drawing.Color.LightYellow : System.Drawing.SystemColors.Control; } }
        /// <summary>
        /// 0 reads as null, and any other value is cast from decimal to int. Setting null writes 0,
        /// and a value outside the control's Minimum and Maximum is rejected by NumericUpDown.
        /// </summary>
        public int? SupplierSpecialist { get { return _specialist.Value == 0 ? (int?)null : (int)_specialist.Value; } set { _specialist.Value = value ?? 0; } }

        public void Setup()
        {
            _contact.Setup();
            _address.Setup();
        }

        public void InitialFocus()
        {
            // Focus starts on the company name, not the code above it.
            _name.Focus();
        }
    }
}
