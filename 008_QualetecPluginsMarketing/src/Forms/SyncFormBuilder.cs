/*
 * Form builder for the sync screen: CreateForm makes a new frmSync, stores it in the builder's
 * Form property and returns it.
 */
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Forms;
using Qualetec.Windows.Interfaces;

namespace Qualetec.Plugins.Marketing.Forms
{
    public class SyncFormBuilder : AutoFormBuilder
    {
        public SyncFormBuilder(IFormInformation formInfo) : base(formInfo)
        {
        }

        protected override QualetecForm CreateForm()
        {
            Form = new frmSync();
            return Form;
        }
    }
}
