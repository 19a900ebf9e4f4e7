/*
 * Manage the e-mail templates: the list on the left, the picked template's name, subject and
 * message on the right. New starts a blank template, Save adds or updates it and Delete removes
 * it, each through the company service; Fields asks for the merge-field library.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Windows.Common.Attributes;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.Email;

namespace Qualetec.Windows.Presentation.Email.Forms
{
    /// <summary>
    /// Keeps one template in _current and mirrors it in the three text boxes, and Show is where
    /// both are set. Loading replaces the list with the service's templates and shows the first
    /// one, or a fresh blank template when there are none. Commit copies the boxes into _current
    /// and chooses add or update by whether its Id is already listed. Saving and deleting both
    /// reload the list afterwards, which also resets the shown template to the first.
    /// </summary>
    [AutoFormSettings(Title = "Email Template", FormBuilder = typeof(EmailTemplateFormBuilder))]
    public class EmailTemplateForm : ModeForm, IEmailTemplateView
    {
        /// <summary>
        /// There is no ValueMember, so the items are the EmailTemplate objects themselves and are
        /// cast back on selection.
        /// </summary>
        private readonly ListBox _templates = new ListBox { Dock = DockStyle.Left, Width = 180, DisplayMember = "TemplateName" };
        private readonly TextBox _name = new TextBox { Dock = DockStyle.Top };
        private readonly TextBox _subject = new TextBox { Dock = DockStyle.Top };
        private readonly TextBox _message = new TextBox { Dock = DockStyle.Fill, Multiline = true, ScrollBars = ScrollBars.Both, AcceptsReturn = true };
        /// <summary>
        /// This is null only before the first LoadTemplates. After that it always holds some
        /// template, possibly one not yet in the list.
        /// </summary>
        private EmailTemplate _current;

        public EmailTemplateForm()
        {
            var page = Part("Templates", new Panel());
            var tools = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            // A new template gets its Id here, not from the service, and is not put into the list.
            // That absence is what makes commit choose add.
            AddButton(tools, "&New", (s, e) => Show(new EmailTemplate { Id = Guid.NewGuid() }));
            AddButton(tools, "&Delete", (s, e) => DeleteTemplate());
            AddButton(tools, "&Fields...", (s, e) => { if (ListField != null) ListField(this, e); });
            // Controls are added in reverse of their on-screen order, because WinForms docks the
            // last-added control first. The template list takes the full left edge, then the
            // toolbar and the label/box pairs stack down from the top, and the message fills what
            // remains.
            page.Controls.Add(_message);
            page.Controls.Add(new Label { Text = "Message", Dock = DockStyle.Top });
            page.Controls.Add(_subject);
            page.Controls.Add(new Label { Text = "Subject", Dock = DockStyle.Top });
            page.Controls.Add(_name);
            page.Controls.Add(new Label { Text = "Name", Dock = DockStyle.Top });
            page.Controls.Add(tools);
            page.Controls.Add(_templates);
            // Changes that leave nothing selected are ignored, so _current keeps its template.
            _templates.SelectedIndexChanged += (s, e) => { if (_templates.SelectedItem != null) Show((EmailTemplate)_templates.SelectedItem); };
            ClientSize = new System.Drawing.Size(720, 520);
        }

        public event EventHandler ListField;

        public override void PrepareView()
        {
            LoadTemplates();
            base.PrepareView();
            // This is set after the base call, so this value is the one left in place.
            AllowCommit = true;
        }

        public override void NotifyCommit()
        {
            if (_current == null) return;
            // This is decided before the fields are copied, by matching the Id against the listed
            // items. For example, a template from New has a fresh Guid found in no item, so it is
            // added, while one picked from the list is updated.
            bool isNew = !_templates.Items.Cast<EmailTemplate>().Any(t => t.Id == _current.Id);
            _current.TemplateName = _name.Text;
            _current.Subject = _subject.Text;
            // The message is stored as UTF-8 bytes, and Show decodes with the same encoding. So
            // "é" is saved as the two bytes 0xC3 0xA9 and reads back as "é".
            _current.Message = Encoding.UTF8.GetBytes(_message.Text);
            // The cast lets both response types share one variable through their common base type.
            var response = isNew
                ? (DorlaBex.Service.Common.Response.ResponseBase)Agent.CompanyService.AddEmailTemplate(new AddEmailTemplateRequest { EmailTemplate = _current })
                : Agent.CompanyService.UpdateEmailTemplate(new UpdateEmailTemplateRequest { EmailTemplate = _current });
            if (!response.Success)
                ApplicationManager.MessageShowWarning(response.Message, "Unable to save email template");
            // The list is reloaded even after a failure, which replaces _current with the first
            // listed template and drops the edits.
            LoadTemplates();
        }

        private void DeleteTemplate()
        {
            var template = _templates.SelectedItem as EmailTemplate;
            // This acts on the list selection, not on _current, so a New template that has not
            // been saved is not deleted. Only Yes proceeds; No and Cancel both stop.
            if (template == null || ApplicationManager.MessageBoxYesNoCancel("Are you sure you want to delete this record?", Title) != DialogResult.Yes)
                return;
            var response = Agent.CompanyService.DeleteEmailTemplate(new DeleteEmailTemplateRequest { EmailTemplateId = template.Id });
            if (!response.Success)
                ApplicationManager.MessageShowWarning(response.Message, "Unable to delete email template");
            LoadTemplates();
        }

        private void LoadTemplates()
        {
            var response = Agent.CompanyService.FindEmailTemplate(new FindEmailTemplateRequest());
            // The list is cleared before the success check, so a failed find leaves it empty and a
            // blank template is shown.
            _templates.Items.Clear();
            if (response.Success) _templates.Items.AddRange(response.EmailTemplates.Cast<object>().ToArray());
            Show(_templates.Items.Count > 0 ? (EmailTemplate)_templates.Items[0] : new EmailTemplate { Id = Guid.NewGuid() });
        }

        private void Show(EmailTemplate template)
        {
            _current = template;
            _name.Text = template.TemplateName;
            _subject.Text = template.Subject;
            // A null Message shows as empty text instead of being passed to GetString.
            _message.Text = template.Message == null ? string.Empty : Encoding.UTF8.GetString(template.Message);
        }

        private static void AddButton(Control parent, string text, EventHandler click)
        {
            var button = new Button { Text = text, AutoSize = true };
            button.Click += click;
            parent.Controls.Add(button);
        }
    }
}
