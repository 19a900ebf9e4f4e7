/*
 * Builder of the add/edit screen of an invoice to the cash sales customer.
 */
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Forms;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Presentation.Invoice.Forms;

namespace Qualetec.Windows.Presentation.Invoice
{
    public class CashInvoiceFormBuilder : AutoFormBuilder
    {
        public CashInvoiceFormBuilder(IFormInformation formInfo) : base(formInfo)
        {
        }

        protected override QualetecForm CreateForm()
        {
            Form = new CashInvoiceForm();
            return Form;
        }
    }
}
