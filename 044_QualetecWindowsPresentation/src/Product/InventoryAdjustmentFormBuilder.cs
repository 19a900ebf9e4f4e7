/*
 * Builder of the stock adjustment screen.
 */
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Forms;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Presentation.Product.Forms;

namespace Qualetec.Windows.Presentation.Product
{
    public class InventoryAdjustmentFormBuilder : AutoFormBuilder
    {
        public InventoryAdjustmentFormBuilder(IFormInformation formInfo) : base(formInfo)
        {
        }

        /// <summary>
        /// Stores the new AdjustInventoryForm in the inherited Form property and returns that same
        /// instance.
        /// </summary>
        protected override QualetecForm CreateForm()
        {
            Form = new AdjustInventoryForm();
            return Form;
        }
    }
}
