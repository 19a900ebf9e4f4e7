/*
 * Builder of the SMS recipient picker.
 */
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Forms;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Presentation.SMS.Forms;

namespace Qualetec.Windows.Presentation.SMS
{
    /// <summary>
    /// Builds the SMS contact picker whatever the form type or mode. It stores the new form in the
    /// inherited Form property and returns that same instance.
    /// </summary>
    public class SmsContactFormBuilder : AutoFormBuilder
    {
        public SmsContactFormBuilder(IFormInformation formInfo) : base(formInfo)
        {
        }

        protected override QualetecForm CreateForm()
        {
            Form = new SmsContactForm();
            return Form;
        }
    }
}
