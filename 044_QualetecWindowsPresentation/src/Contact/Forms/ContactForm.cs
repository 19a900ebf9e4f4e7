/*
 * Add/edit contact.
 */
using Qualetec.Windows.Common.Attributes;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.Presentation.Contact.Controls;
using Qualetec.Windows.View.Contact;

namespace Qualetec.Windows.Presentation.Contact.Forms
{
    /// <summary>
    /// The settings name ContactFormBuilder, whose CreateForm builds this form; "Contact" is the
    /// title.
    /// </summary>
    [AutoFormSettings(Title = "Contact", FormBuilder = typeof(ContactFormBuilder))]
    public class ContactForm : ModeForm, IContactView
    {
        private readonly ContactControl _contact;

        public ContactForm()
        {
            // The form's only part; its interface is exposed through the Contact property.
            _contact = Part("Contact", new ContactControl());
        }

        public IContactControl Contact { get { return _contact; } }
    }
}
