/*
 * End-to-end tests of the client's e-mail and SMS screens. Server preferences are set through
 * SetPreferences and customers are added through the service agent. Views are opened by managers
 * or ribbon buttons and then located with Open, while Find and Field reach into nested controls
 * and private fields. Dialogs scopes answer pop-up forms and record their texts. Sent SMS are read
 * from sms.json in a folder beside the gateway class's assembly, and e-mail from files written by
 * a local SmtpSink. GUID-derived tags keep names unique, so assertions can filter out data from
 * other runs.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Qualetec.ComplextType;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Tests.Support;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows;
using Qualetec.Windows.Common;
using Qualetec.Windows.Manager.Contracts;
using Qualetec.Windows.View.Email;
using Qualetec.Windows.View.SMS;
using Qualetec.Windows.Common.Commands;
using Qualetec.Windows.Presentation.Email.Forms;
using Qualetec.Windows.Presentation.Template.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Qualetec.Tests.Client
{
    /// <summary>E-mail and SMS (FG): write and send, templates and their field library, the sent log.</summary>
    [SettleScreens]
    public class MessageTests
    {
        /// <summary>
        /// Each property name of the anonymous object must match exactly one PreferenceDescription
        /// of the type, or Single throws. The whole list is then written back in one update. For
        /// example new { SMSEnabled = true } sets only that preference's Value to true.
        /// </summary>
        internal static void SetPreferences(TordeMex.PreferenceType type, object values)
        {
            var prefs = Agent.PreferenceService.FindPreferenceValue(new FindPreferenceValueRequest { PreferenceType = (int)type }).PreferenceValues;
            foreach (var property in values.GetType().GetProperties())
                prefs.Single(p => p.PreferenceDescription == property.Name).Value = property.GetValue(values);
            var response = Agent.PreferenceService.UpdatePreferenceValue(new UpdatePreferenceValueRequest { PreferenceValues = prefs });
            Assert.True(response.Success, response.Message);
        }

        static Customer AddCustomer(string name, string mobile)
        {
            var customer = (Customer)Customer.CreateNew();
            customer.CustomerName = name;
            customer.Email = name.Replace(" ", ".") + "@example.com";
            // The area code is fixed, so callers distinguish customers by the number alone.
            customer.Mobile = new Phone { AreaCode = "021", Number = mobile };
            var response = Agent.AccountReceivableService.AddCustomer(new AddCustomerRequest { Customers = new[] { customer } });
            Assert.True(response.Success, response.Message);
            return customer;
        }

        static T Open<T>() where T : class
        {
            T view = null;
            // Polls until an MDI child of type T exists and takes the last one listed, so an older
            // view of the same type is not picked first.
            Dialogs.WaitFor(() => (view = TestClient.MainWindow.MdiChildren.OfType<T>().LastOrDefault()) != null);
            return view;
        }

        static T Find<T>(Control parent, Func<T, bool> match) where T : Control
        {
            // Each child is checked before the result of searching its own children, giving a
            // depth-first, pre-order search. It returns null when nothing matches.
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c as T, Find(c, match) }).FirstOrDefault(c => c != null && match(c));
        }

        static T Field<T>(object owner, string name)
        {
            // Reads a non-public instance field by name. GetField returns null for an unknown
            // name, and the following GetValue then throws.
            return (T)owner.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(owner);
        }

        /// <summary>SMS through the Vodafone NZ gateway's stand-in; returns where it keeps what it sends.</summary>
        static string SetUpSmsGateway()
        {
            // The gateway's working folder sits beside the assembly of the gateway class.
            var gateway = Path.Combine(Path.GetDirectoryName(typeof(Qualetec.DorlaBex.Service.Common.SMS.VodafoneNZ).Assembly.Location), "VodafoneNZ");
            Directory.CreateDirectory(gateway);
            // Clearing sms.json means a test sees only its own messages; Sms_WithoutAMessage
            // relies on the file being absent.
            File.Delete(Path.Combine(gateway, "sms.json"));
            // The balance is keyed by the user name "garage", which matches the UserName in the
            // SMS settings below.
            File.WriteAllText(Path.Combine(gateway, "balance.json"), "{\"garage\": 20}");
            SetPreferences(TordeMex.PreferenceType.SMS, new { SMSEnabled = true, SMSProvider = (int)TordeMex.SmsProvider.VODAFONENZ, SMSJsonSetting = "{\"UserName\":\"garage\",\"Password\":\"pw\"}" });
            return Path.Combine(gateway, "sms.json");
        }

        [Fact]
        public void EmailTemplates_AddedOnTheirScreen_AreKept_AndTheFieldLibraryListsTheMergeFields()
        {
            TestClient.Click(TestClient.RibbonButton("Email Templates"));
            var form = Open<EmailTemplateForm>();
            var tag = Guid.NewGuid().ToString("N").Substring(0, 6);
            foreach (var name in new[] { "Service " + tag, "Invoice " + tag })
            {
                // Button texts include the "&" mnemonic marker, so matches must include it too.
                Find<Button>(form, b => b.Text == "&New").PerformClick();
                Field<TextBox>(form, "_name").Text = name;
                Field<TextBox>(form, "_subject").Text = name + " for #Rego#";
                Field<TextBox>(form, "_message").Text = "Dear #CustomerName#";
                form.CommitButton.PerformClick();
            }
            var saved = Agent.CompanyService.FindEmailTemplate(new FindEmailTemplateRequest()).EmailTemplates.Where(t => t.TemplateName.EndsWith(tag)).ToList();
            // Sorted because the server's order is not relied on; "Invoice" sorts before
            // "Service".
            Assert.Equal(new[] { "Invoice " + tag + " for #Rego#", "Service " + tag + " for #Rego#" }, saved.Select(t => t.Subject).OrderBy(t => t));

            // Deleted from its list (with no default e-mail template set in the preferences).
            var list = Find<ListBox>(form, l => true);
            list.SelectedItem = list.Items.Cast<EmailTemplate>().Single(t => t.TemplateName == "Invoice " + tag);
            // Answers Yes to any confirmation shown while the delete runs, only within this using
            // scope.
            using (new Dialogs(f => Dialogs.Close(f, DialogResult.Yes)))
                Find<Button>(form, b => b.Text == "&Delete").PerformClick();
            Assert.Equal(new[] { "Service " + tag }, Agent.CompanyService.FindEmailTemplate(new FindEmailTemplateRequest()).EmailTemplates.Where(t => t.TemplateName.EndsWith(tag)).Select(t => t.TemplateName));

            Find<Button>(form, b => b.Text == "&Fields...").PerformClick();
            // Single requires that exactly one field library form is open.
            var library = Application.OpenForms.OfType<FieldLibraryForm>().Single();
            var keys = Field<ListView>(library, "lvFields").Items.Cast<ListViewItem>().Select(i => i.Text).ToList();
            Assert.Contains("CustomerName", keys);
            Assert.Contains("Rego", keys);
            library.Close();
            form.Close();
        }

        [Fact]
        public void Sms_ToTwoCustomers_IsSentThroughTheGateway_ListedInTheSentLog_AndResent()
        {
            TestClient.Show();
            var sent = SetUpSmsGateway();
            // Keeps the low 20 bits (0 to 1048575) and pads them to seven digits, e.g. 123456
            // gives "0123456". The leading digit is therefore 0 or 1, so the second number, which
            // starts with 9, always differs from the first.
            var tag = (Guid.NewGuid().GetHashCode() & 0xFFFFF).ToString("D7");
            var to = new[] { AddCustomer("Text A" + tag, tag), AddCustomer("Text B" + tag, "9" + tag.Substring(1)) }
                .Select(c => new ContactSummary { ContactName = c.CustomerName, Mobile = c.Mobile }).ToArray();
            ApplicationManager.Manager<ISmsManager>().Execute(new SmsCommand(FormModal.Show, new SmsCommandInfo { To = to }));
            var view = Open<ISmsView>();
            view.SmsControl.Message = "Your car is ready " + tag;
            using (var dialogs = new Dialogs(form => Dialogs.Close(form, DialogResult.OK)))
                ((Qualetec.Windows.Forms.QualetecFormMode)view).CommitButton.PerformClick();
            // Each sent entry becomes "To Message" so it can be compared in the order recipients
            // were given.
            var messages = JArray.Parse(File.ReadAllText(sent)).Select(m => m["To"] + " " + m["Message"]).ToList();
            Assert.Equal(to.Select(c => c.Mobile + " Your car is ready " + tag), messages);

            TestClient.Click(TestClient.RibbonButton("Sent SMS"));
            var log = Open<ICommunicationLogView>();
            var grid = (Qualetec.Windows.Presentation.SMS.Controls.MessageSentGrid)log.Grid;
            // Waits for the title to end with ")" and for exactly one log row addressed to the
            // second recipient.
            Dialogs.WaitFor(() => ((Form)log).Text.EndsWith(")") && grid.GridResult.Rows.Cast<DataGridViewRow>().Count(r => ((CommunicationLog)r.DataBoundItem).Destination == to[1].Mobile.ToString()) == 1);
            var row = grid.GridResult.Rows.Cast<DataGridViewRow>().Single(r => ((CommunicationLog)r.DataBoundItem).Destination == to[1].Mobile.ToString());
            // WinForms refuses a hidden cell as CurrentCell, so the first visible one is chosen.
            grid.GridResult.CurrentCell = row.Cells.Cast<DataGridViewCell>().First(c => c.Visible);
            using (var dialogs = new Dialogs(form => Dialogs.Close(form, DialogResult.OK)))
            {
                Find<Button>(grid, b => b.Text == "&Resend").PerformClick();
                // Seen records dialog texts; Single requires that exactly one was shown.
                Assert.Contains("Message sent successfully.", dialogs.Seen.Single());
            }
            // The resend adds a second message for that number alongside the original send.
            Assert.Equal(2, JArray.Parse(File.ReadAllText(sent)).Count(m => (string)m["To"] == to[1].Mobile.ToString()));
            ((Form)log).Close();
        }

        [Fact]
        public void SmsTemplates_AddedThroughTheirScreen_AreKeptOnTheServer()
        {
            TestClient.Click(TestClient.RibbonButton("SMS Templates"));
            var manage = Open<IManageSmsView>();
            var tag = Guid.NewGuid().ToString("N").Substring(0, 6);
            var names = new[] { "Ready " + tag, "Due " + tag };
            // Indexes names in the order the template dialogs appear, one per Add click.
            var next = 0;
            using (var dialogs = new Dialogs(form =>
            {
                var view = form as ISmsTemplateView;
                // Any other form, such as a message box, is closed with OK.
                if (view == null) { Dialogs.Close(form, DialogResult.OK); return; }
                view.SmsTemplate.TemplateName = names[next];
                // The post-increment runs after both assignments read the same index, so name and
                // message stay paired.
                view.SmsTemplate.Message = names[next++] + ": #Rego# is ready.";
                ((Qualetec.Windows.Forms.QualetecFormMode)form).CommitButton.PerformClick();
                // Closes the dialog only if committing did not already dispose it.
                if (!form.IsDisposed) form.Close();
            }))
            {
                foreach (var name in names)
                    ((Qualetec.Windows.Controls.Grid.QualetecGrid)manage.TemplateGrid).Buttons.ButtonAdd.PerformClick();
            }
            var saved = Agent.CompanyService.FindSmsTemplate(new FindSmsTemplateRequest()).SmsTemplates.Where(t => t.TemplateName.EndsWith(tag));
            // Template messages are stored as bytes and decoded as ASCII for comparison.
            Assert.Equal(names.Select(n => n + ": #Rego# is ready.").OrderBy(n => n), saved.Select(t => Encoding.ASCII.GetString(t.Message)).OrderBy(n => n));
            ((Form)manage).Close();
        }

        [Fact]
        public void Sms_WithoutAMessage_IsRefused()
        {
            TestClient.Show();
            var sent = SetUpSmsGateway();
            var customer = AddCustomer("Text C", "5550003");
            ApplicationManager.Manager<ISmsManager>().Execute(new SmsCommand(FormModal.Show,
                new SmsCommandInfo { To = new[] { new ContactSummary { ContactName = customer.CustomerName, Mobile = customer.Mobile } } }));
            var view = Open<ISmsView>();
            using (var dialogs = new Dialogs(form => Dialogs.Close(form, DialogResult.OK)))
            {
                ((Qualetec.Windows.Forms.QualetecFormMode)view).CommitButton.PerformClick();
                Dialogs.WaitFor(() => dialogs.Seen.Any());
                // Exactly one dialog must appear, carrying the validation text.
                Assert.Contains("Please enter a recipient and a message.", dialogs.Seen.Single());
            }
            // The setup deleted sms.json, so its absence shows nothing reached the gateway.
            Assert.False(File.Exists(sent));
            ((Form)view).Close();
        }

        [Fact]
        public void Recipients_PickedFromTheContacts_FillTheEmailAndTheSms()
        {
            TestClient.Show();
            SetUpSmsGateway();
            var tag = Guid.NewGuid().ToString("N").Substring(0, 6);
            var picked = new[] { AddCustomer("Pick A" + tag, "5550011"), AddCustomer("Pick B" + tag, "5550012") };
            // Shared by the e-mail and SMS pickers. It waits until both tagged customers are
            // listed, selects only them, and clicks "&To ->" only where that button exists. Then
            // it commits.
            Action<Form> pick = form =>
            {
                var grid = Find<DataGridView>(form, g => true);
                Func<DataGridViewRow[]> rows = () => grid.Rows.Cast<DataGridViewRow>().Where(r => ((ContactSummary)r.DataBoundItem).ContactName.EndsWith(tag)).ToArray();
                Dialogs.WaitFor(() => rows().Length == 2);
                grid.ClearSelection();
                foreach (var row in rows()) row.Selected = true;
                var to = Find<Button>(form, b => b.Text == "&To ->");
                if (to != null) to.PerformClick();
                ((Qualetec.Windows.Forms.QualetecFormMode)form).CommitButton.PerformClick();
            };
            ApplicationManager.Manager<IEmailManager>().Execute(new EmailCommand(FormModal.Show, new EmailCommandInfo { TemplateTranslator = TordeMex.TranslatorType.InvoiceStatement }));
            var email = Open<IEmailView>();
            using (new Dialogs(pick))
                Find<Button>((Control)email, b => b.Text == "Select &To...").PerformClick();
            // Addresses are split on ";", trimmed and sorted; "Pick.A…" sorts before "Pick.B…",
            // which matches the order of picked.
            Assert.Equal(picked.Select(c => c.Email), email.EmailHeader.MailTo.Split(';').Select(m => m.Trim()).OrderBy(m => m));
            ((Form)email).Close();

            ApplicationManager.Manager<ISmsManager>().Execute(new SmsCommand(FormModal.Show, new SmsCommandInfo()));
            var sms = Open<ISmsView>();
            using (new Dialogs(pick))
                Find<Button>((Control)sms, b => b.Text == "&Select recipients...").PerformClick();
            // Sorted mobiles match picked because 5550011 comes before 5550012.
            Assert.Equal(picked.Select(c => c.Mobile.ToString()), sms.SmsControl.To.Select(c => c.Mobile.ToString()).OrderBy(m => m));
            ((Form)sms).Close();
        }

        [Fact]
        public void Email_ACustomerWithATemplate_IsSentThroughTheSmtpServerOfThePreferences()
        {
            TestClient.Show();
            var folder = Path.Combine(Path.GetTempPath(), "mail" + Guid.NewGuid().ToString("N"));
            // Port 0 is passed in, and the port actually used is read back from sink.Port.
            var sink = new SmtpSink.SmtpSink(0, folder);
            // Points e-mail at the sink on loopback without SSL or authentication.
            SetPreferences(TordeMex.PreferenceType.Email, new { UseSmtpToSendEmail = true, SMTPMailHost = "127.0.0.1", SmtpPort = sink.Port, EnableSSL = false, SmtpServerRequireAuth = false, SendEmailFrom = "garage@example.com" });
            var customer = AddCustomer("Mail " + Guid.NewGuid().ToString("N").Substring(0, 6), "5550001");
            var template = new EmailTemplate { Id = Guid.NewGuid(), TemplateName = "Statement " + customer.CustomerName, Subject = "Statement for #CustomerName#",
                Message = Encoding.ASCII.GetBytes("<p>Dear #CustomerName#, from #CompanyName#.</p>") };
            Assert.True(Agent.CompanyService.AddEmailTemplate(new AddEmailTemplateRequest { EmailTemplate = template }).Success);

            using (var dialogs = new Dialogs(form => Dialogs.Close(form, DialogResult.OK)))
            {
                ApplicationManager.Manager<IEmailManager>().Execute(new EmailCommand(FormModal.Show,
                    new EmailCommandInfo { MailTo = customer.Email, ObjectId = customer.Id, TemplateTranslator = TordeMex.TranslatorType.InvoiceStatement }));
                var view = Open<IEmailView>();
                // The sender is filled from the SendEmailFrom preference set above.
                Assert.Equal("garage@example.com", view.EmailHeader.MailFrom);
                view.EmailHeader.MailCc = "office@example.com";
                // Choosing the template must fill the subject with #CustomerName# replaced.
                view.TemplateId = template.Id;
                Assert.Equal("Statement for " + customer.CustomerName, view.EmailHeader.Subject);
                ((Qualetec.Windows.Forms.QualetecFormMode)view).CommitButton.PerformClick();
                Dialogs.WaitFor(() => dialogs.Seen.Any());
                // On failure the message lists every dialog text seen, joined by " | ".
                Assert.True(dialogs.Seen.Single().Contains("Email sent successfully"), string.Join(" | ", dialogs.Seen));
            }
            // Single requires that the sink wrote exactly one message file.
            var mail = File.ReadAllText(Directory.GetFiles(folder).Single());
            Assert.Contains("To: " + customer.Email, mail);
            Assert.Contains("Cc: office@example.com", mail);
            Assert.Contains("Subject: Statement for " + customer.CustomerName, mail);
        }
    }
}
