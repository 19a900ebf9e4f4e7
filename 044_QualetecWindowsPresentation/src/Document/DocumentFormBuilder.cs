/*
 * Builder of the add document form.
 */
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Forms;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Presentation.Document.Forms;

namespace Qualetec.Windows.Presentation.Document
{
    public class DocumentFormBuilder : AutoFormBuilder
    {
        public DocumentFormBuilder(IFormInformation formInfo) : base(formInfo)
        {
        }

        /// <summary>
        /// Returns a new DocumentForm whatever the form type or mode is, and stores it in Form as
        /// well.
        /// </summary>
        protected override QualetecForm CreateForm()
        {
            Form = new DocumentForm();
            return Form;
        }
    }
}
