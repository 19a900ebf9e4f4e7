/*
 * Builder of the invoice screens: the manage form when searching, else the add/edit form.
 */
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Forms;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Presentation.Invoice.Forms;

namespace Qualetec.Windows.Presentation.Invoice
{
    public class InvoiceFormBuilder : AutoFormBuilder
    {
        public InvoiceFormBuilder(IFormInformation formInfo) : base(formInfo)
        {
        }

        /// <summary>
        /// Search or Select as either the form type or the mode gives the manage form; a Select
        /// form type builds ManageInvoiceForm whatever the mode. Every other combination builds the
        /// add/edit InvoiceForm.
        /// </summary>
        protected override QualetecForm CreateForm()
        {
            var info = FormInformation;
            if (info.FormType == FormType.Search || info.FormType == FormType.Select || info.FormMode == FormMode.Search || info.FormMode == FormMode.Select)
                Form = new ManageInvoiceForm();
            else
                Form = new InvoiceForm();
            // The built form is stored in Form as well as returned.
            return Form;
        }
    }
}
