/*
 * Builder of the e-mail recipient picker.
 */
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Forms;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Presentation.Email.Forms;

namespace Qualetec.Windows.Presentation.Email
{
    /// <summary>
    /// Overrides the base builder's form creation to make an EmailContactForm. It stores the form
    /// in Form before returning it, so the base class and the caller hold the same instance.
    /// </summary>
    public class EmailContactFormBuilder : AutoFormBuilder
    {
        public EmailContactFormBuilder(IFormInformation formInfo) : base(formInfo)
        {
        }

        protected override QualetecForm CreateForm()
        {
            Form = new EmailContactForm();
            return Form;
        }
    }
}
