/*
 * Write and send an e-mail: header, template and body. The commit button sends; the document HTML
 * is the body wrapped with the style sheet given by InsertStyleSource.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Windows.Common.Attributes;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.Presentation.Email.Controls;
using Qualetec.Windows.View.Email;

namespace Qualetec.Windows.Presentation.Email.Forms
{
    /// <summary>
    /// Has two pages: the header control under Message, and under Body a template drop-down docked
    /// above a multi-line body. PrepareView fills the drop-down from the company service and only
    /// then hooks its selection event. Applying a template and sending are done by whoever handles
    /// TemplateSelectionChanged and Send.
    /// </summary>
    [AutoFormSettings(Title = "Email", FormBuilder = typeof(EmailFormBuilder))]
    public class EmailForm : ModeForm, IEmailView
    {
        private readonly EmailHeaderControl _header;
        /// <summary>
        /// DisplayMember and ValueMember name EmailTemplate properties, so SelectedValue is a
        /// template Id and TemplateId can select by it.
        /// </summary>
        private readonly ComboBox _template = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "TemplateName", ValueMember = "Id" };
        private readonly TextBox _body = new TextBox { Multiline = true, ScrollBars = ScrollBars.Both, AcceptsReturn = true };
        /// <summary>
        /// Stays empty until InsertStyleSource is called, which gives an empty style element in
        /// DocumentHtml.
        /// </summary>
        private string _style = string.Empty;

        public EmailForm()
        {
            _header = Part("Message", new EmailHeaderControl());
            var page = Part("Body", new Panel());
            // The body is added before the drop-down, so the drop-down docks to the top first and
            // the body fills the rest.
            page.Controls.Add(_body);
            _body.Dock = DockStyle.Fill;
            page.Controls.Add(_template);
            ClientSize = new System.Drawing.Size(640, 560);
        }

        public event EventHandler Send;
        public event EventHandler Attach;
        public event EventHandler TemplateSelectionChanged;

        public IEmailHeaderControl EmailHeader { get { return _header; } }
        public string Body { get { return _body.Text; } set { _body.Text = value; } }
        /// <summary>
        /// A null Id is passed on as Guid.Empty rather than null. There is no getter.
        /// </summary>
        public Guid? TemplateId { set { _template.SelectedValue = (object)value ?? Guid.Empty; } }
        public EmailTemplate SelectedEmailTemplate { get { return _template.SelectedItem as EmailTemplate; } }

        public string DocumentHtml
        {
            // Style and body are inserted as they are, so markup typed in the body stays markup.
            // For example, style "p{}" and body "Hi" give
            // <html><head><style>p{}</style></head><body>Hi</body></html>.
            get { return string.Format("<html><head><style>{0}</style></head><body>{1}</body></html>", _style, Body); }
        }

        public void CloseForm()
        {
            Close();
        }

        public void InsertStyleSource(string styleSource)
        {
            _style = styleSource;
        }

        public override void PrepareView()
        {
            CommitButton.Text = "&Send";
            var response = Agent.CompanyService.FindEmailTemplate(new FindEmailTemplateRequest());
            // On a failed response the list is left unfilled and no message is shown.
            if (response.Success) _template.DataSource = response.EmailTemplates.ToList();
            // This clears the first-item selection that binding makes, so no template is chosen
            // until the user picks one.
            _template.SelectedIndex = -1;
            // The handler is hooked after the data source and index are set, so filling the list
            // does not raise TemplateSelectionChanged.
            _template.SelectedIndexChanged += (s, e) => { if (TemplateSelectionChanged != null) TemplateSelectionChanged(this, e); };
            base.PrepareView();
        }

        public override void NotifyCommit()
        {
            // The base commit handling is not called; only Send is raised, and closing the form is
            // left to CloseForm.
            if (Send != null) Send(this, EventArgs.Empty);
        }
    }
}
