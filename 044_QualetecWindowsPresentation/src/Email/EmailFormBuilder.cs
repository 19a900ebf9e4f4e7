/*
 * Builder of the e-mail form.
 */
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Forms;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Presentation.Email.Forms;

namespace Qualetec.Windows.Presentation.Email
{
    /// <summary>
    /// Supplies the base builder with a new EmailForm. The form is assigned to Form and also
    /// returned, so both refer to one instance.
    /// </summary>
    public class EmailFormBuilder : AutoFormBuilder
    {
        public EmailFormBuilder(IFormInformation formInfo) : base(formInfo)
        {
        }

        protected override QualetecForm CreateForm()
        {
            Form = new EmailForm();
            return Form;
        }
    }
}
