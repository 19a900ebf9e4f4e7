/*
 * Shared base of the SMS template screens. It holds the SmsTemplate being edited and copies its
 * name and message to and from the view, converting the message between text and the stored bytes.
 * NotifyChanged announces the template to other screens. A derived screen must assign SmsTemplate
 * before loading the view or saving, since these methods dereference it.
 */
using Qualetec.Windows.Common;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Observer;
using Qualetec.Observer.EventArgs;
using Qualetec.Observer.EventNotification;
using Qualetec.Windows.Commands;
using Qualetec.Windows.CommandInfos;
using Qualetec.Windows.View.SMS;

namespace Qualetec.Windows.Presenter.SMS
{
    public abstract class SmsTemplatePresenter : ModePresenter<ISmsTemplateView>
    {
        /// <summary>
        /// Kept as given, without a cast; derived screens read it through CommandInfo.
        /// </summary>
        private ICommandInfo commandInfo;

        protected SmsTemplatePresenter(Command command, ICommandInfo commandInfo)
            : base(command.FormBuilder.Form as ISmsTemplateView)
        {
            this.commandInfo = commandInfo;
        }

        protected SmsTemplate SmsTemplate { get; set; }

        protected ICommandInfo CommandInfo
        {
            get { return commandInfo; }
        }

        protected override void ProcessDataTobeSaved()
        {
            SmsTemplate.TemplateName = View.SmsTemplate.TemplateName;
            // The view's text is stored as bytes, and InitializeTemplateData converts it back the
            // other way.
            SmsTemplate.Message = Utilities.StringToBytes(View.SmsTemplate.Message);
        }

        protected void InitializeTemplateData()
        {
            View.SmsTemplate.TemplateName = SmsTemplate.TemplateName;
            View.SmsTemplate.Message = Utilities.BytesToString(SmsTemplate.Message);
        }

        protected void NotifyChanged(RecordState recordState)
        {
            // Publishes the single current template with the state the caller passes in.
            ObserverHelper.GetEvent<RecordChangedEvent<SmsTemplate>>().Publish(
                new RecordChangedEventArgs<SmsTemplate>(new[] { SmsTemplate }, recordState));
        }
    }
}
