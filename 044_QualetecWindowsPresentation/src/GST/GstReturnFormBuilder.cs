/*
 * Builder of the GST return screen.
 */
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Forms;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Presentation.GST.Forms;

namespace Qualetec.Windows.Presentation.GST
{
    /// <summary>
    /// Supplies the base builder with a new GstReturnForm, kept in Form and returned, so both refer
    /// to the same form.
    /// </summary>
    public class GstReturnFormBuilder : AutoFormBuilder
    {
        public GstReturnFormBuilder(IFormInformation formInfo) : base(formInfo)
        {
        }

        protected override QualetecForm CreateForm()
        {
            Form = new GstReturnForm();
            return Form;
        }
    }
}
