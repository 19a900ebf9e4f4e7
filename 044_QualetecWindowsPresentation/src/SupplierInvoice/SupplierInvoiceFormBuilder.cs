/*
 * Builder of the supplier invoice screens: the find form when searching, else the add/edit form.
 */
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Forms;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Presentation.SupplierInvoice.Forms;

namespace Qualetec.Windows.Presentation.SupplierInvoice
{
    /// <summary>
    /// Chooses between the supplier invoice find screen and the add/edit form by reading
    /// FormInformation. It stores the chosen form in Form and returns it.
    /// </summary>
    public class SupplierInvoiceFormBuilder : AutoFormBuilder
    {
        public SupplierInvoiceFormBuilder(IFormInformation formInfo) : base(formInfo)
        {
        }

        protected override QualetecForm CreateForm()
        {
            var info = FormInformation;
            // A Search or Select value in either FormType or FormMode gives
            // FindSupplierInvoiceForm. Any other pair, such as an add or edit mode, gives
            // SupplierInvoiceForm.
            if (info.FormType == FormType.Search || info.FormType == FormType.Select || info.FormMode == FormMode.Search || info.FormMode == FormMode.Select)
                Form = new FindSupplierInvoiceForm();
            else
                Form = new SupplierInvoiceForm();
            return Form;
        }
    }
}
