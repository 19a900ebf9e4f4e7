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
using Xunit;

namespace Qualetec.Tests.Client
{
    /// <summary>E-mail and SMS (FG): write and send, templates and their field library, the sent log.</summary>
    public class MessageTests
    {
        static void SetPreferences(TordeMex.PreferenceType type, object values)
        {
            var prefs = Agent.PreferenceService.FindPreferenceValue(new FindPreferenceValueRequest { PreferenceType = (int)type }).PreferenceValues;
            foreach (var property in values.GetType().GetProperties())
                prefs.Single(p => p.PreferenceDescription == property.Name).Value = property.GetValue(values);
            Assert.True(Agent.PreferenceService.UpdatePreferenceValue(new UpdatePreferenceValueRequest { PreferenceValues = prefs }).Success);
        }

        static Customer AddCustomer(string name, string mobile)
        {
            var customer = (Customer)Customer.CreateNew();
            customer.CustomerName = name;
            customer.Email = name.Replace(" ", ".") + "@example.com";
            customer.Mobile = new Phone { AreaCode = "021", Number = mobile };
            Assert.True(Agent.AccountReceivableService.AddCustomer(new AddCustomerRequest { Customers = new[] { customer } }).Success);
            return customer;
        }

        static T Open<T>() where T : class
        {
            T view = null;
            Dialogs.WaitFor(() => (view = TestClient.MainWindow.MdiChildren.OfType<T>().LastOrDefault()) != null);
            return view;
        }

        [Fact]
        public void Email_ACustomerWithATemplate_IsSentThroughTheSmtpServerOfThePreferences()
        {
            TestClient.Show();
            var folder = Path.Combine(Path.GetTempPath(), "mail" + Guid.NewGuid().ToString("N"));
            var sink = new SmtpSink.SmtpSink(0, folder);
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
                Assert.Equal("garage@example.com", view.EmailHeader.MailFrom);
                view.EmailHeader.MailCc = "office@example.com";
                view.TemplateId = template.Id;
                Assert.Equal("Statement for " + customer.CustomerName, view.EmailHeader.Subject);
                ((Qualetec.Windows.Forms.QualetecFormMode)view).CommitButton.PerformClick();
                Dialogs.WaitFor(() => dialogs.Seen.Any());
                Assert.Contains("Email sent successfully", dialogs.Seen.Single());
            }
            var mail = File.ReadAllText(Directory.GetFiles(folder).Single());
            Assert.Contains("To: " + customer.Email, mail);
            Assert.Contains("Cc: office@example.com", mail);
            Assert.Contains("Subject: Statement for " + customer.CustomerName, mail);
        }
    }
}
