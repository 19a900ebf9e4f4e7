/*
 * Builder of the add/edit contact form.
 */
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Forms;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Presentation.Contact.Forms;

namespace Qualetec.Windows.Presentation.Contact
{
    /// <summary>
    /// Supplies ContactForm to the AutoFormBuilder base, which is constructed from the form
    /// information.
    /// </summary>
    public class ContactFormBuilder : AutoFormBuilder
    {
        public ContactFormBuilder(IFormInformation formInfo) : base(formInfo)
        {
        }

        /// <summary>
        /// Stores the new form in the inherited Form property as well as returning it, so the base
        /// builder and the caller share one instance.
        /// </summary>
        protected override QualetecForm CreateForm()
        {
            Form = new ContactForm();
            return Form;
        }
    }
}
