/*
 * Pick SMS recipients from the contacts.
 */
using System.Windows.Forms;
using Qualetec.Windows.Common.Attributes;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.Presentation.SMS.Controls;
using Qualetec.Windows.View.SMS;

namespace Qualetec.Windows.Presentation.SMS.Forms
{
    /// <summary>
    /// Recipient picker with one Contacts page, a panel holding a search bar above a contact grid.
    /// The attribute names the title and SmsContactFormBuilder. PrepareView relabels the commit
    /// button OK and then runs the base preparation.
    /// </summary>
    [AutoFormSettings(Title = "SMS Contacts", FormBuilder = typeof(SmsContactFormBuilder))]
    public class SmsContactForm : ModeForm, ISmsContactView
    {
        private readonly SmsContactSearch _search = new SmsContactSearch();
        private readonly SmsContactGrid _contacts = new SmsContactGrid();

        public SmsContactForm()
        {
            var page = Part("Contacts", new Panel());
            _contacts.Dock = DockStyle.Fill;
            _search.Dock = DockStyle.Top;
            // The grid is added before the search bar because WinForms docks the last-added
            // control first. That lets the search take the top strip while the grid fills the
            // space left below it.
            page.Controls.Add(_contacts);
            page.Controls.Add(_search);
        }

        public ISmsContactSearch Search { get { return _search; } }
        public ISmsContactGrid Contacts { get { return _contacts; } }

        public override void PrepareView()
        {
            CommitButton.Text = "&OK";
            base.PrepareView();
        }
    }
}
