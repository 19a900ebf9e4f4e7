/*
 * Builder of the data export screen.
 */
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Forms;
using Qualetec.Windows.Interfaces;

namespace Qualetec.Windows.Presentation.Export
{
    /// <summary>
    /// Gives the base builder a new ExportForm, stored in Form and returned, so both hold the same
    /// instance.
    /// </summary>
    public class ExportFormBuilder : AutoFormBuilder
    {
        public ExportFormBuilder(IFormInformation formInfo) : base(formInfo)
        {
        }

        protected override QualetecForm CreateForm()
        {
            Form = new ExportForm();
            return Form;
        }
    }
}
