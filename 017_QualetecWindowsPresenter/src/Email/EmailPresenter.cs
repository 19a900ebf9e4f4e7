/*
 * Drives a compose-email form. InitializeData loads and caches the email preferences, then fills
 * in the sender, recipients, style and a default template or signature. Template selections are
 * translated through the company service and combined with the signature. On Send, the header,
 * attachments and HTML body are packed into an EmailClient, and the transport is configured from
 * the same cached preferences. A certificate check callback is then installed, the message is
 * sent, the form closes and EmailSent fires. Preferences must be loaded before any signature
 * lookup, because the cached dictionary is read directly.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.DorlaBex.Service.Common.Translators;
using Qualetec.Windows.Args;
using Qualetec.Windows.Commands;
using Qualetec.Windows.Common;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Common.Commands;
using Qualetec.Windows.CommandInfos;
using Qualetec.Windows.Forms;
using Qualetec.Windows.Manager.Contracts;
using Qualetec.Windows.Presentation;
using Qualetec.Windows.Presenter;
using Qualetec.Windows.View.Email;
using System.Drawing;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Plugins;

#endregion

namespace Qualetec.Windows.Presenter.Email
{
    using ApplicationSession = Qualetec.Windows.Common.ApplicationSession;
    public class EmailPresenter : ModePresenter<IEmailView>
    {
        #region Fields

        /// <summary>
        /// Null when the supplied info is not an EmailCommandInfo, since the constructor casts with
        /// as; recipients, translator type, object id and params are read from it.
        /// </summary>
        private EmailCommandInfo commandInfo;
        /// <summary>
        /// Overwritten by AttachFiles with the most recently added attachment row; cleared on
        /// dispose.
        /// </summary>
        private ListViewItem item;
        /// <summary>
        /// Built by ProcessDataTobeSaved on each send, then configured and sent by View_Send and
        /// passed to EmailSent subscribers.
        /// </summary>
        private EmailClient _email;
        /// <summary>
        /// Preference values keyed by description, loaded once by GetEmailPreference and read by
        /// InitializeData, GetEmailSignature and ProcessSmtpClient.
        /// </summary>
        private Dictionary<string, PreferenceValue> _emailSetting;
        private const string BlankPage = "<p></p>";

        #endregion

        #region Events

        /// <summary>
        /// Raised with the sent client after the form has been closed; not raised when building or
        /// sending throws.
        /// </summary>
        public event Action<EmailClient> EmailSent;

        #endregion

        #region Constructors

        public EmailPresenter(IEmailView view, ICommandInfo commandInfo)
            : base(view)
        {
            this.commandInfo = commandInfo as EmailCommandInfo;
         
        }

        #endregion

        #region Properties

        internal EmailCommandInfo CommandInfo
        {
            get { return commandInfo; }
        }

        #endregion

        #region Overrides

        public override void PreparePresenter()
        {
            View.Title = "New Message";
            AddEventHandlers();
            base.PreparePresenter();
      
        }

        protected override void InitializeData()
        {
            // The busy indicator is cleared in finally, so a failing preference lookup or a
            // missing key does not leave the application marked busy.
            try
            {
                ApplicationManager.ApplicationBusy(true);
                // Must run first: the sender address below and GetEmailSignature read the cached
                // dictionary, and a missing key throws KeyNotFoundException.
                GetEmailPreference();
                View.EmailHeader.MailFrom = _emailSetting["SendEmailFrom"].Value as string;
                View.EmailHeader.MailTo = commandInfo.MailTo;
                View.EmailHeader.MailCc = commandInfo.MailCc;
                View.InsertStyleSource(GetDefaultStyleSource());
                InitializeDefaultValues();
                base.InitializeData();
            }
            finally
            {
                ApplicationManager.ApplicationBusy(false);
            }
        }

        /// <summary>
        /// Removes paragraph top and bottom margins so lines in the HTML editor sit directly under
        /// each other, and defines a small paragraph class with reduced line height.
        /// </summary>
        private string GetDefaultStyleSource()
        {
            return @"p
                    {
                        margin-top: 0em;
                        margin-bottom: 0em;
                    }
                    p.small
                    {
	                    line-height:20%;
                    }";
        }

        /// <summary>
        /// A stored default template wins: only its id is set on the view and the signature step is
        /// skipped. Without one, a non-blank stored signature is translated and becomes the whole
        /// body, while a blank one leaves the body as it is.
        /// </summary>
        private void InitializeDefaultValues()
        {
            Guid? defaultTemplateId = _emailSetting["DefaultEmailTemplateId"].Value as Guid?;
            if (defaultTemplateId.HasValue)
            {
                View.TemplateId = defaultTemplateId;
                return;
            }
            string emailSignature = GetEmailSignature();
            if (string.IsNullOrWhiteSpace(emailSignature))
                return;
            View.Body = TranslateTemplate(emailSignature);
        }

        protected override bool Execute()
        {
            return true;
        }

        protected override void ProcessDataTobeSaved()
        {
            _email = new EmailClient();
            _email.From = View.EmailHeader.MailFrom;
            _email.To = View.EmailHeader.MailTo.Split(';');
            _email.Cc = View.EmailHeader.MailCc.Split(';');
            _email.Subject = View.EmailHeader.Subject;

            _email.IsBodyHtml = true;
            if (View.EmailHeader.Attachments.Items.Count > 0)
            {
                List<FileAttachment> attachments = new List<FileAttachment>();
                foreach (ListViewItem item in View.EmailHeader.Attachments.Items)
                {
                    // Tag holds the full path set by AttachFiles. For C:\docs\report.pdf the file
                    // is read in full and stored with name report and extension pdf, the dot
                    // removed.
                    string fileName = item.Tag.ToString();
                    attachments.Add(new FileAttachment
                    {
                        Data = File.ReadAllBytes(fileName),
                        FileName = Path.GetFileNameWithoutExtension(fileName),
                        Extension = Path.GetExtension(fileName).Replace(".", "")
                    });
                }
                if (attachments.Any())
                {
                    _email.Attachements = attachments.ToArray();
                }
            }
            // The rendered document's HTML, not the Body property, becomes the message's alternate
            // view.
            _email.AlternateView = Helper.CreateAlternateView(View.DocumentHtml);
        }

        #endregion

        #region Private Methods

        private void AddEventHandlers()
        {
            View.Send += View_Send;
            View.Attach += View_Attach;
            View.TemplateSelectionChanged += View_TemplateSelectionChanged;
            // The header's Add button shares the attach handler, and both recipient pickers share
            // one contact handler.
            View.EmailHeader.Add += View_Attach;
            View.EmailHeader.Remove += EmailHeader_Remove;
            View.EmailHeader.Open += EmailHeader_Open;
            View.EmailHeader.SelectTo += SelectEmailContact;
            View.EmailHeader.SelectCc += SelectEmailContact;
        }

        private void RemoveEventHandlers()
        {
            View.Send -= View_Send;
            View.Attach -= View_Attach;
            View.TemplateSelectionChanged -= View_TemplateSelectionChanged;
            View.EmailHeader.Add -= View_Attach;
            View.EmailHeader.Remove -= EmailHeader_Remove;
            View.EmailHeader.Open -= EmailHeader_Open;
            View.EmailHeader.SelectTo -= SelectEmailContact;
            View.EmailHeader.SelectCc -= SelectEmailContact;
        }

        /// <summary>
        /// FileNames holds every chosen file, or just one when the dialog allows a single
        /// selection; the dialog is disposed after use.
        /// </summary>
        private void View_Attach(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    AttachFiles(dialog.FileNames.ToList());
                }
            }

        }

        /// <summary>
        /// Replaces both subject and body whenever a template is picked; a null selection leaves
        /// the message untouched. The template message is stored as bytes and converted to text
        /// before translation, and the signature is translated separately and appended.
        /// </summary>
        private void View_TemplateSelectionChanged(object sender, EventArgs e)
        {
            EmailTemplate emailTemplate = View.SelectedEmailTemplate;
            if (emailTemplate == null)
            {
                return;
            }
            string translatedSubject = TranslateTemplate(emailTemplate.Subject);
            string translatedTemplate = TranslateTemplate(Utilities.BytesToString(emailTemplate.Message));

            string emailSignature = GetEmailSignature();
            string translatedSignature = "";
            if (!string.IsNullOrWhiteSpace(emailSignature))
            {
                translatedSignature = TranslateTemplate(emailSignature);
            }

            View.EmailHeader.Subject = translatedSubject;
            View.Body = ConcateWithSignature(translatedTemplate, translatedSignature);

        }

        /// <summary>
        /// Appends the signature after the template, e.g. "&lt;p&gt;Hello&lt;/p&gt;" and
        /// "&lt;p&gt;Regards&lt;/p&gt;" give "&lt;p&gt;Hello&lt;/p&gt;&lt;p&gt;Regards&lt;/p&gt;";
        /// a blank signature returns the template unchanged.
        /// </summary>
        private string ConcateWithSignature(string translatedTemplate, string translatedSignature)
        {
            string result = translatedTemplate;
            if (!String.IsNullOrWhiteSpace(translatedSignature))
            {
                result = translatedTemplate + translatedSignature;
            }

            return result;

        }

        /// <summary>
        /// Blank input yields an empty string, and translator type None returns the text as it is
        /// without a service call. Otherwise the company service fills in the template using the
        /// command's object id and params plus the logged-in person's link id, where a missing
        /// value becomes the type's default.
        /// </summary>
        private string TranslateTemplate(string template)
        {
            if (String.IsNullOrWhiteSpace(template))
            {
                return "";
            }
            if (commandInfo.TemplateTranslator == TordeMex.TranslatorType.None)
            {
                return template;
            }
            TranslateTemplateRequest translateRequest = new TranslateTemplateRequest
            {
                Template = template,
                TranslatorInfo = new TranslatorInfo
                {
                    ObjectId = commandInfo.ObjectId.GetValueOrDefault(),
                    Params = commandInfo.Params,
                    TranslatorType = (int)commandInfo.TemplateTranslator,
                    LoginEmployeeId = ApplicationSession.LogedInPerson.LinkGuid.GetValueOrDefault()
                }
            };
            TranslateTemplateResponse translateResponse = Agent.CompanyService.TranslateTemplate(translateRequest);
            // On failure the service message is shown as a warning and the untranslated text is
            // returned, so the caller still gets usable content.
            if (!translateResponse.Success)
            {

                ApplicationManager.MessageShowWarning(translateResponse.Message, @"Qualetec workshop");
                return template;
            }
            return translateResponse.Result;
        }

        /// <summary>
        /// Icons are cached in the header's image list keyed by extension, so all .pdf files share
        /// the icon extracted from the first pdf added. Each row shows the file name, keeps the
        /// full path in Tag for sending and opening, and points its ImageKey at that extension.
        /// </summary>
        public void AttachFiles(List<string> fileNames)
        {
            foreach (var fileName in fileNames)
            {
                Icon ico = SystemIcons.WinLogo;
                item = new ListViewItem(Path.GetFileName(fileName), 1);
                item.Tag = fileName;
                if (!View.EmailHeader.ImageList.Images.ContainsKey(Path.GetExtension(fileName)))
                {
                    ico = Icon.ExtractAssociatedIcon(fileName);
                    View.EmailHeader.ImageList.Images.Add(Path.GetExtension(fileName), ico);
                }
                item.ImageKey = Path.GetExtension(fileName);
                View.EmailHeader.Attachments.Items.Add(item);
            }
        }

        /// <summary>
        /// Stops silently when the view reports invalid input. The client must be built before
        /// ProcessSmtpClient configures it, and the certificate callback is installed just before
        /// Send. Any exception, including missing preference keys or unreadable attachments, is
        /// shown as a warning and the form stays open.
        /// </summary>
        private void View_Send(object sender, EventArgs e)
        {
            if (!View.IsValid())
            {
                return;
            }
            try
            {
                ProcessDataTobeSaved();
                ProcessSmtpClient(_email);

                ApplicationManager.ApplicationBusy(true);
                HandleCerticateValidation();

                _email.Send();
                ApplicationManager.MessageShow("Email sent successfully", @"Qualetec workshop");
                View.CloseForm();
                OnEmailSent();
            }
            catch (Exception ex)
            {
                ApplicationManager.MessageShowWarning(ex.Message, @"Qualetec workshop");
            }
            finally
            {
                ApplicationManager.ApplicationBusy(false);
            }
        }

        private void OnEmailSent()
        {
            if (EmailSent != null)
            {
                EmailSent(_email);
            }
        }

        /// <summary>
        /// Replaces the process-wide ServicePointManager callback on every send. Connections
        /// without policy errors are accepted; otherwise the user is asked, and the answer decides
        /// acceptance.
        /// </summary>
        private static void HandleCerticateValidation()
        {
            ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(
                  (s, certificate,
                      chain, sslPolicyErrors) =>
                  {
                      if (sslPolicyErrors == SslPolicyErrors.None)
                      {
                          return true;
                      }
                      if (ApplicationManager.MessageShowYesNo("The server certificate is not valid. Would you like to accept it anyway?", "Certificate Validation") == DialogResult.Yes)
                      {
                          return true;
                      }
                      return false;
                  });
        }

        /// <summary>
        /// An empty preference set leaves the client untouched. With UseSmtpToSendEmail, the host,
        /// port and SSL flag come from preferences, and credentials are added only when
        /// authentication is required; otherwise UseLocalHost is set. The direct casts throw when a
        /// value is null or of another type.
        /// </summary>
        private void ProcessSmtpClient(EmailClient email)
        {
            var preferences = GetEmailPreference();
            if (!preferences.Any())
                return;
            email.Sender = email.From;
            if ((bool)preferences["UseSmtpToSendEmail"].Value)
            {
                email.Host = preferences["SMTPMailHost"].Value as string;
                email.Port = (int)preferences["SmtpPort"].Value;
                email.EnableSsl = (bool)preferences["EnableSSL"].Value;
                if ((bool)preferences["SmtpServerRequireAuth"].Value)
                {
                    email.UseDefaultCredential = false;
                    email.Credentials = new NetworkCredential
                    {
                        UserName = preferences["SmtpUserName"].Value as string,
                        Password = preferences["SmtpPassword"].Value as string,
                    };
                }
            }
            else
            {
                email.UseLocalHost = true;
            }

        }

        /// <summary>
        /// Fetches preference values once and keys them by description, so later calls return the
        /// same dictionary. Two values with the same description make ToDictionary throw
        /// ArgumentException.
        /// </summary>
        private Dictionary<string, PreferenceValue> GetEmailPreference()
        {
            if (_emailSetting == null)
            {
                FindPreferenceValueRequest findPreference = new FindPreferenceValueRequest
                {
                    PreferenceType = 2
                };

                _emailSetting = Agent.PreferenceService.FindPreferenceValue(findPreference)
                                    .PreferenceValues.ToDictionary(p => p.PreferenceDescription);
            }
            return _emailSetting;
        }

        /// <summary>
        /// Acts on the first selected row only and passes its stored full path to Process.Start;
        /// nothing happens without a selection.
        /// </summary>
        private void EmailHeader_Open(object sender, EventArgs e)
        {
            var item = View.EmailHeader.Attachments.SelectedItems.Cast<ListViewItem>().FirstOrDefault();
            if (item != null)
            {
                System.Diagnostics.Process.Start(item.Tag.ToString());
            }
        }

        /// <summary>
        /// Removes only the first selected row, and only after the user confirms.
        /// </summary>
        private void EmailHeader_Remove(object sender, EventArgs e)
        {
            var item = View.EmailHeader.Attachments.SelectedItems.Cast<ListViewItem>().FirstOrDefault();
            if (item != null && ApplicationManager.MessageShowYesNo(
                    "Are you sure you want to delete this record?",
                   "Qualetec workshop") == DialogResult.Yes)
            {
                View.EmailHeader.Attachments.Items.Remove(item);
            }
        }

        /// <summary>
        /// Seeds the contact picker with the current To and Cc text and runs it as a modal edit
        /// command. The Executed handler is attached only around Execute and detached in finally,
        /// so repeated clicks never stack handlers.
        /// </summary>
        private void SelectEmailContact(object sender, EventArgs e)
        {
            EmailContactCommandInfo commandInfo = new EmailContactCommandInfo
            {
                MailTo = View.EmailHeader.MailTo,
                MailCc = View.EmailHeader.MailCc
            };
            EditCommand command = new EditCommand(commandInfo, FormModal.Modal);
            try
            {
                command.Executed += SelectContactExecuted;
                ApplicationManager
                    .Manager<IEmailContactManager>()
                    .Execute(command);
            }
            finally
            {
                command.Executed -= SelectContactExecuted;
            }

        }

        private void SelectContactExecuted(object sender , CommandExecuteEventArgs e)
        {
            EditCommand command   = sender as EditCommand;
            if (command != null)
            {
                EmailContactCommandInfo commandInfo = command.CommandInfo as EmailContactCommandInfo;
                if (!String.IsNullOrWhiteSpace(commandInfo.MailTo))
                {
                    View.EmailHeader.MailTo = commandInfo.MailTo.TrimStart(';').TrimEnd(';');
                }
                if (!String.IsNullOrWhiteSpace(commandInfo.MailCc))
                {
                    View.EmailHeader.MailCc = commandInfo.MailCc.TrimStart(';').TrimEnd(';');
                }
            }
        }

        /// <summary>
        /// Reads the cached dictionary directly, so GetEmailPreference must have run first; the
        /// signature is stored as bytes, and a null value yields null.
        /// </summary>
        string GetEmailSignature()
        {
            var signatureValue = _emailSetting["EmailSignature"].Value;

            if (signatureValue == null)
                return null;
            return Utilities.BytesToString(signatureValue as byte[]);
        }

        #endregion

        #region Disposed

        /// <summary>
        /// Unsubscribes every handler added in PreparePresenter and drops references to the row,
        /// info and client before base disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                RemoveEventHandlers();
                item = null;
                commandInfo = null;
                _email = null;
            }
            base.Dispose(disposing);
        }

        #endregion

    }
}
