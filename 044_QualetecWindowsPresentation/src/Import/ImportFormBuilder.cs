/*
 * Builder of the customer import screen.
 */
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Forms;
using Qualetec.Windows.Interfaces;

namespace Qualetec.Windows.Presentation.Import
{
    public class ImportFormBuilder : AutoFormBuilder
    {
        public ImportFormBuilder(IFormInformation formInfo) : base(formInfo)
        {
        }

        /// <summary>
        /// Always builds the import form, whatever the form type or mode, and stores it in Form as
        /// well as returning it.
        /// </summary>
        protected override QualetecForm CreateForm()
        {
            Form = new ImportForm();
            return Form;
        }
    }
}
