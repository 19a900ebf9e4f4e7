/*
 * Drives the send-SMS screen: the recipients come from the command info, the templates and the
 * provider's balance from the company service. Picking a template merges it for the record the command names (unless no
 * translator is set) into the message; sending passes the message and the recipients' mobile
 * numbers to the company service and closes the screen.
 */
using System;
using System.Linq;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.SMS;
using Qualetec.DorlaBex.Service.Common.Translators;
using Qualetec.Windows.Args;
using Qualetec.Windows.Commands;
using Qualetec.Windows.Common;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.View.SMS;

namespace Qualetec.Windows.Presenter.SMS
{
    public class SmsPresenter : ModePresenter<ISmsView>
    {
        /// <summary>
        /// Supplies the recipients, the record id and the translator type used to merge templates.
        /// It may be null, and every use checks for that.
        /// </summary>
        private SmsCommandInfo _commandInfo;

        public SmsPresenter(Command command, SmsCommandInfo commandInfo)
            : base(command.FormBuilder.Form as ISmsView)
        {
            _commandInfo = commandInfo;
        }

        public override event ExecuteItemHandler<ItemExecuteEventArgs> ItemExecuted;

        public override void PreparePresenter()
        {
            View.AllowCommit = true;
            View.SmsControl.TemplateSelectionChanged += OnTemplateSelectionChanged;
            base.PreparePresenter();
        }

        protected override void InitializeData()
        {
            // Recipients are preset only when the command info carries a To list; otherwise the
            // control keeps its own.
            if (_commandInfo != null && _commandInfo.To != null)
                View.SmsControl.To = _commandInfo.To;
            var provider = Agent.CompanyService.GetSmsProvider(new GetSmsProviderRequest());
            // The balance is shown only on success. A failed provider call is silent and leaves
            // the balance unset.
            if (provider.Success)
                View.SmsControl.BalanceLeft = provider.Balance;
            base.InitializeData();
        }

        protected override bool IsDataValid(NotifyType notifyType)
        {
            // Requires at least one recipient and a message that is not blank before the base
            // validation runs; failing either one shows a single combined warning.
            if (View.SmsControl.To == null || !View.SmsControl.To.Any() || string.IsNullOrWhiteSpace(View.SmsControl.Message))
            {
                ApplicationManager.MessageShowWarning("Please enter a recipient and a message.", "Send SMS");
                return false;
            }
            return base.IsDataValid(notifyType);
        }

        protected override bool Execute()
        {
            // Recipients without a Mobile are dropped from the send. For example, three recipients
            // where one has no mobile produce two numbers.
            var response = Agent.CompanyService.SendSMS(new SendSMSRequest
            {
                Message = new SMSMessage
                {
                    To = View.SmsControl.To.Where(c => c.Mobile != null).Select(c => c.Mobile.ToString()).ToArray(),
                    Message = View.SmsControl.Message
                }
            });
            if (!response.Success)
            {
                ApplicationManager.MessageShowWarning(response.Message, "Unable to send SMS");
            }
            return response.Success;
        }

        protected override void OnSaved()
        {
            if (ItemExecuted != null)
            {
                // Guid.Empty with SavingType.Close, because sending creates no record to pass
                // back.
                ItemExecuted(new ItemExecuteEventArgs(Guid.Empty, SavingType.Close));
            }
        }

        protected override void SetTitle()
        {
            View.Title = "Send SMS";
        }

        private void OnTemplateSelectionChanged(object sender, EventArgs e)
        {
            var template = View.SmsControl.SelectedTemplate;
            if (template == null)
                return;
            // The template's message is stored as bytes and converted to text before merging. The
            // result replaces the whole message, including anything the user had typed.
            View.SmsControl.Message = TranslateTemplate(Utilities.BytesToString(template.Message));
        }

        private string TranslateTemplate(string template)
        {
            // The text is returned unmerged when it is blank, when there is no command info, or
            // when the translator is None. A null template becomes an empty string.
            if (string.IsNullOrWhiteSpace(template) || _commandInfo == null || _commandInfo.TemplateTranslator == TordeMex.TranslatorType.None)
                return template ?? string.Empty;
            var response = Agent.CompanyService.TranslateTemplate(new TranslateTemplateRequest
            {
                Template = template,
                TranslatorInfo = new TranslatorInfo
                {
                    ObjectId = _commandInfo.ObjectId.GetValueOrDefault(),
                    TranslatorType = (int)_commandInfo.TemplateTranslator,
                    LoginEmployeeId = ApplicationSession.LogedInPerson.LinkGuid.GetValueOrDefault()
                }
            });
            // On failure the warning is shown and the unmerged template text is used, so the user
            // can still edit and send it.
            if (!response.Success)
            {
                ApplicationManager.MessageShowWarning(response.Message, @"Qualetec workshop");
                return template;
            }
            return response.Result;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                View.SmsControl.TemplateSelectionChanged -= OnTemplateSelectionChanged;
                _commandInfo = null;
            }
            base.Dispose(disposing);
        }
    }
}
