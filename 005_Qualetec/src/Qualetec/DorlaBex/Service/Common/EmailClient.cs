/*
 * Builds a System.Net.Mail message from the settable properties and sends it through an
 * SmtpClient, either to a configured SMTP host or into the local IIS web root used as a pickup
 * directory. Send calls PrepareMailMessage, which fills sender, recipients, subject, attachments
 * and either the alternate view or the plain body. It then calls PrepareSmtpClient, which sets
 * host, port, SSL and credentials, or the pickup location. All properties must be set before Send,
 * and From and Sender become MailAddress objects, so both must hold valid addresses. A busy or
 * unavailable recipient mailbox gets one retry after five seconds.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Threading;
using System.IO;

namespace Qualetec.DorlaBex.Service.Common
{
    /// <summary>
    /// A class for sending email.
    /// </summary>
    public sealed class EmailClient
    {
        /// <summary>
        /// UseDefaultCredential starts true, so Credentials is ignored until it is set to false.
        /// </summary>
        public EmailClient()
        {
            this.UseDefaultCredential = true;
        }

        public string[] To { get; set; }

        public string[] Cc { get; set; }

        public string Subject { get; set; }

        public bool IsBodyHtml { get; set; }

        public DTO.FileAttachment[] Attachements { get; set; }

        public AlternateView AlternateView { get; set; }

        public String Body { get; set; }
        /// <summary>
        /// The e-mail address of the sender.
        /// </summary>
        public String From { get; set; }
        /// <summary>
        /// The e-mail address of the sender. This is the address that receives delivery status notifications that indicate delivery failures
        /// </summary>
        public string Sender { get; set; }
        /// <summary>
        /// The SMTP host.
        /// </summary>
        public string Host { get; set; }
        /// <summary>
        /// The SMTP port.
        /// </summary>
        public int Port { get; set; }
        /// <summary>
        /// Determines whether to use default credential or explicit provide credentials
        /// </summary>
        public bool UseDefaultCredential { get; set; }
        /// <summary>
        /// The credentials for SMTP connection
        /// </summary>
        public NetworkCredential Credentials { get; set; }
        /// <summary>
        /// Set to true if Secure Socket Layer are to be used.
        /// </summary>
        public bool EnableSsl { get; set; }
        /// <summary>
        /// Set to true to drop the e-mail into the local pickup directory instead of sending it to an SMTP host.
        /// </summary>
        public bool UseLocalHost { get; set; }

        /// <summary>
        /// Sends the e-mail
        /// </summary>
        public void Send()
        {
            MailMessage message = PrepareMailMessage();

            SmtpClient smtp = new SmtpClient();
            PrepareSmtpClient(smtp);

            try
            {
                smtp.Send(message);
            }
            //When sending to many people, some smtp server may forget about previous sending so will give out exception saying - MailBox Busy.
            //In order to try to stop the error, it is advisable to have a 5-10 sec. delay between sending.
            catch (SmtpFailedRecipientException exc)
            {
                // Only these two status codes are retried, and only once; if the second Send also
                // fails, its exception goes to the caller.
                if (exc.StatusCode == SmtpStatusCode.MailboxBusy || exc.StatusCode == SmtpStatusCode.MailboxUnavailable)
                {
                    Thread.Sleep(5000);
                    var failedRecipients = exc is SmtpFailedRecipientsException
                        ? ((SmtpFailedRecipientsException)exc).InnerExceptions.Select(e => e.FailedRecipient).ToArray()
                        : new[] { exc.FailedRecipient };
                    message.To.Clear();
                    message.CC.Clear();
                    foreach (var address in failedRecipients)
                    {
                        message.To.Add(address);
                    }
                    smtp.Send(message);
                }
                else
                {
                    throw;
                }
            }
            finally
            {
                // The client is disposed in every case, including after a failed retry.
                smtp.Dispose();
                smtp = null;
            }
        }

        private void PrepareSmtpClient(SmtpClient smtp)
        {
            if (!this.UseLocalHost)
            {
                smtp.Host = this.Host;
                smtp.Port = this.Port;
                smtp.EnableSsl = this.EnableSsl;

                // With UseDefaultCredential left true, the client's credential settings are not
                // touched here.
                if (!this.UseDefaultCredential)
                {
                    smtp.UseDefaultCredentials = false;
                    // The cast works for a NetworkCredential, which implements ICredentialsByHost.
                    smtp.Credentials = (ICredentialsByHost)this.Credentials;
                }
            }
            else
            {
                smtp.UseDefaultCredentials = true;
                smtp.DeliveryMethod = SmtpDeliveryMethod.SpecifiedPickupDirectory;

                // The pickup directory is the PathWWWRoot value under the local IIS InetStp
                // registry key, opened through this same machine's registry; that key must exist
                // for local delivery.
                using (var parentRegistryKey = Microsoft.Win32.RegistryKey.OpenRemoteBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, Environment.MachineName))
                using (var specifiedSubKey = parentRegistryKey.OpenSubKey(@"SOFTWARE\Microsoft\InetStp"))
                {
                    smtp.PickupDirectoryLocation = specifiedSubKey.GetValue("PathWWWRoot").ToString();
                }
            }
        }

        private MailMessage PrepareMailMessage()
        {
            MailMessage message = new MailMessage();

            message.From = new MailAddress(From);
            message.Sender = new MailAddress(Sender);
            // Return-Path carries From, while Sender fills the separate Sender header.
            message.Headers.Add("Return-Path", From);

            this.PrepareToAddresses(message);
            this.PrepareCcAddresses(message);

            message.Subject = Subject;

            SetupAttachments(message);

            message.IsBodyHtml = IsBodyHtml;

            // An alternate view replaces the body: when one is set, Body is never assigned, so
            // HTML with embedded images belongs in the view, for example one from
            // Helper.CreateAlternateView.
            if (this.AlternateView != null)
            {
                message.AlternateViews.Add(this.AlternateView);
            }
            else
            {
                message.Body = Body;
            }

            return message;
        }

        private void PrepareToAddresses(MailMessage message)
        {
            if (To != null)
            {
                foreach (var tmp in To)
                {
                    // Blank entries are skipped, so an array holding one address and one empty
                    // string adds one recipient; a null array adds none.
                    if (String.IsNullOrWhiteSpace(tmp))
                    {
                        continue;
                    }

                    message.To.Add(tmp);
                }
            }
        }

        private void PrepareCcAddresses(MailMessage message)
        {
            if (Cc != null)
            {
                foreach (var tmp in this.Cc)
                {
                    if (String.IsNullOrWhiteSpace(tmp))
                    {
                        continue;
                    }

                    message.CC.Add(tmp);
                }
            }
        }

        private void SetupAttachments(MailMessage message)
        {
            if (Attachements != null && Attachements.Any())
            {
                foreach (var tmp in this.Attachements)
                {
                    // Each attachment reads from its own MemoryStream over Data and is named
                    // FileName.Extension, so Extension is given without a dot: "report" and "pdf"
                    // give "report.pdf".
                    var memoryStream = new MemoryStream(tmp.Data);
                    message.Attachments.Add(new Attachment(memoryStream, 
                        String.Format("{0}.{1}", tmp.FileName, tmp.Extension)));
                }
            }
        }
    }
}
