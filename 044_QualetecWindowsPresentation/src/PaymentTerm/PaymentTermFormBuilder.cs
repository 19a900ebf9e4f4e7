/*
 * Builder of the payment term screens: the find form when searching or picking, else the
 * add/edit form.
 */
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Forms;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Presentation.PaymentTerm.Forms;

namespace Qualetec.Windows.Presentation.PaymentTerm
{
    public class PaymentTermFormBuilder : AutoFormBuilder
    {
        public PaymentTermFormBuilder(IFormInformation formInfo) : base(formInfo)
        {
        }

        protected override QualetecForm CreateForm()
        {
            var info = FormInformation;
            if (info.FormType == FormType.Search || info.FormType == FormType.Select || info.FormMode == FormMode.Search || info.FormMode == FormMode.Select)
                Form = new FindPaymentTermForm();
            else
                Form = new PaymentTermForm();
            return Form;
        }
    }
}
