/*
 * Builder named by frmImport's AutoFormSettings: CreateForm makes a new frmImport, keeps it in
 * Form, and sets a manual start position so it opens at its Location.
 */
using Qualetec.Windows.Common.Attributes;
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Forms;
using Qualetec.Windows.Interfaces;

namespace Qualetec.Plugins.Accounting.Forms
{
    public class ImportFormBuilder : AutoFormBuilder
    {
        public ImportFormBuilder(IFormInformation formInfo) : base(formInfo)
        {
        }

        protected override QualetecForm CreateForm()
        {
            Form = new frmImport();
            Form.StartPosition = System.Windows.Forms.FormStartPosition.Manual;

            return Form;
        }
    }
}
