/*
 * Builder of the customer statement screen.
 */
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Forms;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Presentation.Invoice.Forms;

namespace Qualetec.Windows.Presentation.Invoice
{
    /// <summary>
    /// Builds the customer statement screen through the shared AutoFormBuilder base class, which
    /// calls CreateForm when it needs the form.
    /// </summary>
    public class InvoiceStatmentFormBuilder : AutoFormBuilder
    {
        public InvoiceStatmentFormBuilder(IFormInformation formInfo) : base(formInfo)
        {
        }

        protected override QualetecForm CreateForm()
        {
            // Stores the new form in the inherited Form property and then returns that same
            // instance.
            Form = new InvoiceStatementForm();
            return Form;
        }
    }
}
