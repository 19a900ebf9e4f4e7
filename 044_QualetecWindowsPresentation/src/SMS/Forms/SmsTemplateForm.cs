/*
 * Add/edit sms template.
 */
using Qualetec.Windows.Common.Attributes;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.Presentation.SMS.Controls;
using Qualetec.Windows.View.SMS;

namespace Qualetec.Windows.Presentation.SMS.Forms
{
    /// <summary>
    /// Add/edit screen for an SMS template, with one "SMS template" page holding an
    /// SmsTemplateControl. SmsTemplate exposes that control, and the attribute ties the form to
    /// SmsTemplateFormBuilder.
    /// </summary>
    [AutoFormSettings(Title = "SMS Template", FormBuilder = typeof(SmsTemplateFormBuilder))]
    public class SmsTemplateForm : ModeForm, ISmsTemplateView
    {
        private readonly SmsTemplateControl _smsTemplate;

        public SmsTemplateForm()
        {
            _smsTemplate = Part("SMS template", new SmsTemplateControl());
        }

        public ISmsTemplateControl SmsTemplate { get { return _smsTemplate; } }
    }
}
