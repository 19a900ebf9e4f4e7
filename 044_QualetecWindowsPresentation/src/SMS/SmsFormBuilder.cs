/*
 * Builder of the SMS screens: the sent-message log when searching, else the
 * send form.
 */
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Forms;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Presentation.SMS.Forms;

namespace Qualetec.Windows.Presentation.SMS
{
    /// <summary>
    /// Chooses between the sent-message log and the send form by reading the FormInformation given
    /// to the base builder. It stores the chosen form in Form and returns it.
    /// </summary>
    public class SmsFormBuilder : AutoFormBuilder
    {
        public SmsFormBuilder(IFormInformation formInfo) : base(formInfo)
        {
        }

        protected override QualetecForm CreateForm()
        {
            var info = FormInformation;
            // One match is enough. A FormType of Select with any FormMode gives the log, and the
            // send form is built only when neither value is Search or Select.
            if (info.FormType == FormType.Search || info.FormType == FormType.Select || info.FormMode == FormMode.Search || info.FormMode == FormMode.Select)
                Form = new CommunicationLogForm();
            else
                Form = new SmsForm();
            return Form;
        }
    }
}
