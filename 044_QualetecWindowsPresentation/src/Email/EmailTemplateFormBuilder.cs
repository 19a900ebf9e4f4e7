/*
 * Builder of the e-mail template screen.
 */
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Forms;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Presentation.Email.Forms;

namespace Qualetec.Windows.Presentation.Email
{
    /// <summary>
    /// Creates the EmailTemplateForm for the base builder. It keeps the form in Form as well as
    /// returning it, so later base-class steps work on the same form.
    /// </summary>
    public class EmailTemplateFormBuilder : AutoFormBuilder
    {
        public EmailTemplateFormBuilder(IFormInformation formInfo) : base(formInfo)
        {
        }

        protected override QualetecForm CreateForm()
        {
            Form = new EmailTemplateForm();
            return Form;
        }
    }
}
