/*
 * Send a text message; the commit button sends.
 */
using Qualetec.Windows.Common.Attributes;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.Presentation.SMS.Controls;
using Qualetec.Windows.View.SMS;

namespace Qualetec.Windows.Presentation.SMS.Forms
{
    /// <summary>
    /// Send-message screen with a single Message page holding an SmsControl. PrepareView names the
    /// commit button Send and runs the control's Setup, both before the base preparation.
    /// </summary>
    [AutoFormSettings(Title = "SMS", FormBuilder = typeof(SmsFormBuilder))]
    public class SmsForm : ModeForm, ISmsView
    {
        private readonly SmsControl _sms;

        public SmsForm()
        {
            _sms = Part("Message", new SmsControl());
        }

        public ISmsControl SmsControl { get { return _sms; } }

        public override void PrepareView()
        {
            // The ampersand makes S the button's access key, so Alt+S sends.
            CommitButton.Text = "&Send";
            _sms.Setup();
            base.PrepareView();
        }
    }
}
