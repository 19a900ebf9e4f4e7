/*
 * Builder of the import/export data screen.
 */
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Forms;
using Qualetec.Windows.Interfaces;

namespace Qualetec.Windows.Presentation.Data
{
    public class ImportExportDataFormBuilder : AutoFormBuilder
    {
        public ImportExportDataFormBuilder(IFormInformation formInfo) : base(formInfo)
        {
        }

        /// <summary>
        /// Builds an ImportExportDataForm whatever the form type or mode is, and keeps it in Form
        /// as well as returning it.
        /// </summary>
        protected override QualetecForm CreateForm()
        {
            Form = new ImportExportDataForm();
            return Form;
        }
    }
}
