/*
 * Builder of the supplier statement screen.
 */
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Forms;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Presentation.SupplierInvoice.Forms;

namespace Qualetec.Windows.Presentation.SupplierInvoice
{
    /// <summary>
    /// Builds the supplier statement screen for every form type and mode. It stores the new form in
    /// the inherited Form property and returns that same instance.
    /// </summary>
    public class SupplierInvoiceStatmentFormBuilder : AutoFormBuilder
    {
        public SupplierInvoiceStatmentFormBuilder(IFormInformation formInfo) : base(formInfo)
        {
        }

        protected override QualetecForm CreateForm()
        {
            Form = new SupplierInvoiceStatementForm();
            return Form;
        }
    }
}
