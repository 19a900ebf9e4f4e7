/*
 * A text message: recipients (picked through the SMS contact picker), template and message, with
 * the account's balance and the message and destination limits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Common.Commands;
using Qualetec.Windows.Manager.Contracts;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.SMS;

namespace Qualetec.Windows.Presentation.SMS.Controls
{
    /// <summary>
    /// Composes an SMS. The recipient box is read-only and is filled only through the contact
    /// picker or the To setter, which trims the list to MaxDestination. Setup must run after
    /// construction to load the templates from the company service and hook their selection event.
    /// The presenter sets the balance and the length limits through write-only properties.
    /// </summary>
    public class SmsControl : FieldControl, ISmsControl
    {
        private readonly TextBox _to, _message;
        private readonly ComboBox _template;
        private readonly Label _balance;
        /// <summary>
        /// Never null, because the To setter replaces null with an empty array.
        /// </summary>
        private IEnumerable<ContactSummary> _recipients = new ContactSummary[0];
        /// <summary>
        /// Unlimited until MaxDestination is set, and a new limit takes effect only on the next
        /// assignment to To.
        /// </summary>
        private int _maxDestination = int.MaxValue;

        public SmsControl()
        {
            _to = TextField("To");
            _to.ReadOnly = true;
            var select = Field("", new Button { Text = "&Select recipients..." });
            select.Click += (s, e) => SelectRecipients();
            _template = Combo("Template", null, "TemplateName", "Id");
            _message = Field("Message", new TextBox { Multiline = true, Height = 120 });
            _balance = Field("Balance", new Label());
        }

        public event EventHandler TemplateSelectionChanged;

        public IEnumerable<ContactSummary> To
        {
            get { return _recipients; }
            set
            {
                // Keeps the first _maxDestination contacts; with a limit of 2, picking 3 contacts
                // keeps the first 2 and drops the third without notice.
                _recipients = (value ?? new ContactSummary[0]).Take(_maxDestination).ToArray();
                // Shows each kept contact as "name <mobile>", joined by semicolons.
                _to.Text = string.Join("; ", _recipients.Select(c => string.Format("{0} <{1}>", c.ContactName, c.Mobile)));
            }
        }

        public string Message { get { return _message.Text; } set { _message.Text = value; } }
        public SmsTemplate SelectedTemplate { get { return _template.SelectedItem as SmsTemplate; } }
        public decimal BalanceLeft { set { _balance.Text = value.ToString("N2"); } }
        public int MaxMessageLength { set { _message.MaxLength = value; } }
        public int MaxDestination { set { _maxDestination = value; } }
        /// <summary>
        /// Reads null when nothing is selected; writing null selects Guid.Empty instead.
        /// </summary>
        public Guid? SmsTemplateId { get { return _template.SelectedValue as Guid?; } set { _template.SelectedValue = (object)value ?? Guid.Empty; } }

        public void Setup()
        {
            var response = Agent.CompanyService.FindSmsTemplate(new FindSmsTemplateRequest());
            if (response.Success) _template.DataSource = response.SmsTemplates.ToList();
            // Clears the selection after binding, so no template is preselected.
            _template.SelectedIndex = -1;
            // Hooked after the binding and the reset, so neither of them raises
            // TemplateSelectionChanged.
            _template.SelectedIndexChanged += (s, e) => { if (TemplateSelectionChanged != null) TemplateSelectionChanged(this, e); };
        }

        private void SelectRecipients()
        {
            // Hands the picker a copy of the current recipients. The picker runs as a modal
            // dialog, so To is read back only after it closes.
            var info = new SmsCommandInfo { To = To.ToArray() };
            ApplicationManager.Manager<ISmsContactManager>().Execute(new EditCommand(info, FormModal.Dialog));
            // Goes through the setter, so the destination limit and the display text apply to the
            // picker's result.
            To = info.To;
        }
    }
}
