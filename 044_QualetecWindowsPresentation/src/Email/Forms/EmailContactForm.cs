/*
 * Pick e-mail recipients from the contacts.
 */
using System.Windows.Forms;
using Qualetec.Windows.Common.Attributes;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.Presentation.Email.Controls;
using Qualetec.Windows.View.Email;

namespace Qualetec.Windows.Presentation.Email.Forms
{
    /// <summary>
    /// Builds a single Contacts page holding the search criteria, the To/Cc buttons and the contact
    /// grid. Each of the three is handed to the presenter through its own view property.
    /// </summary>
    [AutoFormSettings(Title = "Email Contacts", FormBuilder = typeof(EmailContactFormBuilder))]
    public class EmailContactForm : ModeForm, IEmailContactView
    {
        private readonly EmailContactSearch _search = new EmailContactSearch();
        private readonly EmailContactGrid _contacts = new EmailContactGrid();
        private readonly EmailSelectedContactControl _selected = new EmailSelectedContactControl();

        public EmailContactForm()
        {
            var page = Part("Contacts", new Panel());
            _contacts.Dock = DockStyle.Fill;
            _search.Dock = _selected.Dock = DockStyle.Top;
            // The add order matters because WinForms docks the last-added control first. So
            // _search ends up at the very top, _selected sits below it, and the grid fills what is
            // left; adding the grid last would let it cover the others.
            page.Controls.Add(_contacts);
            page.Controls.Add(_selected);
            page.Controls.Add(_search);
            ClientSize = new System.Drawing.Size(600, 520);
        }

        public IEmailContactSearch Search { get { return _search; } }
        public IEmailContactGrid Contacts { get { return _contacts; } }
        public IEmailSelectedContactControl SelectedContact { get { return _selected; } }

        public override void PrepareView()
        {
            CommitButton.Text = "&OK";
            base.PrepareView();
        }
    }
}
