/*
 * How the customer likes to be contacted.
 */
using System.Windows.Forms;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.Customer;

namespace Qualetec.Windows.Presentation.Customer.Controls
{
    public class ContactMethodControl : FieldControl, IContactMethodControl
    {
        private readonly ComboBox _preferred;
        private readonly CheckBox _email, _phone, _mail, _bulk, _fax, _text;

        public ContactMethodControl()
        {
            // PreferredContactType is the index into this list: 0 is None, 2 is Phone, 5 is Text.
            _preferred = Combo("Preferred contact", new[] { "None", "E-mail", "Phone", "Mail", "Fax", "Text" });
            _email = Check("E-mail");
            _phone = Check("Phone");
            _mail = Check("Mail");
            _bulk = Check("Bulk e-mail");
            _fax = Check("Fax");
            _text = Check("Text");
        }

        /// <summary>
        /// Writing -1 clears the choice; any value outside -1 to 5 is rejected by the ComboBox.
        /// </summary>
        public int PreferredContactType { get { return _preferred.SelectedIndex; } set { _preferred.SelectedIndex = value; } }
        /// <summary>
        /// Each permission flag is independent; nothing here ties it to the preferred contact.
        /// </summary>
        public bool AllowEmail { get { return _email.Checked; } set { _email.Checked = value; } }
        public bool AllowPhone { get { return _phone.Checked; } set { _phone.Checked = value; } }
        public bool AllowMail { get { return _mail.Checked; } set { _mail.Checked = value; } }
        public bool AllowBulkEMail { get { return _bulk.Checked; } set { _bulk.Checked = value; } }
        public bool AllowFax { get { return _fax.Checked; } set { _fax.Checked = value; } }
        public bool AllowText { get { return _text.Checked; } set { _text.Checked = value; } }
    }
}
