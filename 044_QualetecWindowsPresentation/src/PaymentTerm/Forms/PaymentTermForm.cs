/*
 * Add/edit payment term.
 */
using Qualetec.Windows.Common.Attributes;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.Presentation.PaymentTerm.Controls;
using Qualetec.Windows.View.PaymentTerm;

namespace Qualetec.Windows.Presentation.PaymentTerm.Forms
{
    /// <summary>
    /// Add/edit screen for a payment term: a mode form with one payment term part, whose title and
    /// builder the attribute names.
    /// </summary>
    [AutoFormSettings(Title = "Payment Term", FormBuilder = typeof(PaymentTermFormBuilder))]
    public class PaymentTermForm : ModeForm, IPaymentTermView
    {
        private readonly PaymentTermControl _paymentTerm;

        public PaymentTermForm()
        {
            _paymentTerm = Part("Payment term", new PaymentTermControl());
        }

        /// <summary>
        /// Exposes the part to the presenter through its interface.
        /// </summary>
        public IPaymentTermControl PaymentTerm { get { return _paymentTerm; } }
    }
}
