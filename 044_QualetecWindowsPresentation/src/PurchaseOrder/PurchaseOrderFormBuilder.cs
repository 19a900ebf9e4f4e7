/*
 * Builder of the purchase order screens: the find form when searching or picking, else the
 * add/edit form.
 */
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Forms;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Presentation.PurchaseOrder.Forms;

namespace Qualetec.Windows.Presentation.PurchaseOrder
{
    public class PurchaseOrderFormBuilder : AutoFormBuilder
    {
        public PurchaseOrderFormBuilder(IFormInformation formInfo) : base(formInfo)
        {
        }

        protected override QualetecForm CreateForm()
        {
            var info = FormInformation;
            if (info.FormType == FormType.Search || info.FormType == FormType.Select || info.FormMode == FormMode.Search || info.FormMode == FormMode.Select)
                Form = new FindPurchaseOrderForm();
            else
                Form = new PurchaseOrderForm();
            return Form;
        }
    }
}
