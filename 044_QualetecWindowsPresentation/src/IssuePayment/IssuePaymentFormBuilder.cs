/*
 * Builder of the issue payment form.
 */
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Forms;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Presentation.IssuePayment.Forms;

namespace Qualetec.Windows.Presentation.IssuePayment
{
    /// <summary>
    /// Builds the issue payment form; the shared AutoFormBuilder base class calls CreateForm when
    /// it needs it.
    /// </summary>
    public class IssuePaymentFormBuilder : AutoFormBuilder
    {
        public IssuePaymentFormBuilder(IFormInformation formInfo) : base(formInfo)
        {
        }

        protected override QualetecForm CreateForm()
        {
            // Keeps the new form in the inherited Form property and returns that same instance.
            Form = new IssuePaymentForm();
            return Form;
        }
    }
}
