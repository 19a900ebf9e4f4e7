/*
 * Builder of the custom list screen.
 */
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Forms;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Presentation.CustomList.Forms;

namespace Qualetec.Windows.Presentation.CustomList
{
    /// <summary>
    /// Supplies CustomListForm to the AutoFormBuilder base.
    /// </summary>
    public class CustomListFormBuilder : AutoFormBuilder
    {
        public CustomListFormBuilder(IFormInformation formInfo) : base(formInfo)
        {
        }

        /// <summary>
        /// Assigns the inherited Form property and returns the same instance.
        /// </summary>
        protected override QualetecForm CreateForm()
        {
            Form = new CustomListForm();
            return Form;
        }
    }
}
