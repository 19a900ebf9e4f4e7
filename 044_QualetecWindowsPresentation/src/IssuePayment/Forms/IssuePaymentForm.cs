/*
 * Add/edit issue payment.
 */
using Qualetec.Windows.Common.Attributes;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.Presentation.IssuePayment.Controls;
using Qualetec.Windows.View.IssuePayment;

namespace Qualetec.Windows.Presentation.IssuePayment.Forms
{
    /// <summary>
    /// The attribute gives the window title and the builder type that creates this form.
    /// </summary>
    [AutoFormSettings(Title = "Issue Payment", FormBuilder = typeof(IssuePaymentFormBuilder))]
    public class IssuePaymentForm : ModeForm, IIssuePaymentView
    {
        private readonly IssuePaymentControl _paymentControl;

        public IssuePaymentForm()
        {
            // Part adds the control under the "Payment" caption and returns it.
            _paymentControl = Part("Payment", new IssuePaymentControl());
        }

        /// <summary>
        /// The presenter reaches the fields only through the IIssuePaymentControl interface.
        /// </summary>
        public IIssuePaymentControl PaymentControl { get { return _paymentControl; } }
    }
}
