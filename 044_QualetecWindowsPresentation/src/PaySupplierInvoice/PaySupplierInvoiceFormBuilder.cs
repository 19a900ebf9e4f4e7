/*
 * Builder of the supplier payment screens: the find form when searching, else the
 * add/edit form.
 */
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Forms;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Presentation.PaySupplierInvoice.Forms;

namespace Qualetec.Windows.Presentation.PaySupplierInvoice
{
    /// <summary>
    /// Chooses which supplier payment form to create from the form type and mode in the form
    /// information.
    /// </summary>
    public class PaySupplierInvoiceFormBuilder : AutoFormBuilder
    {
        public PaySupplierInvoiceFormBuilder(IFormInformation formInfo) : base(formInfo)
        {
        }

        protected override QualetecForm CreateForm()
        {
            var info = FormInformation;
            // Any one of the four tests picks the find form; a Select type opened in an edit mode,
            // for example, still gets the find form.
            if (info.FormType == FormType.Search || info.FormType == FormType.Select || info.FormMode == FormMode.Search || info.FormMode == FormMode.Select)
                Form = new FindSupplierPaymentForm();
            else
                Form = new SupplierPaymentForm();
            return Form;
        }
    }
}
