/*
 * Builder of the receive items form.
 */
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Forms;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Presentation.PurchaseOrder.Forms;

namespace Qualetec.Windows.Presentation.PurchaseOrder
{
    /// <summary>
    /// Unlike the other builders shown, this one never looks at the form type or mode.
    /// </summary>
    public class ReceiveItemFormBuilder : AutoFormBuilder
    {
        public ReceiveItemFormBuilder(IFormInformation formInfo) : base(formInfo)
        {
        }

        /// <summary>
        /// The new form is stored in Form and also returned, so the builder and its caller hold the
        /// same instance.
        /// </summary>
        protected override QualetecForm CreateForm()
        {
            Form = new ReceiveItemForm();
            return Form;
        }
    }
}
