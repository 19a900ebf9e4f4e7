/*
 * Receive a customer payment against invoices, or edit a received payment.
 */
using Qualetec.Windows.Common.Attributes;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.Presentation.ReceivePayment.Controls;
using Qualetec.Windows.View.ReceivePayment;

namespace Qualetec.Windows.Presentation.ReceivePayment.Forms
{
    /// <summary>
    /// Add/edit form for a received payment. ReceivePaymentFormBuilder creates it when neither the
    /// form type nor the mode is Search or Select.
    /// </summary>
    [AutoFormSettings(Title = "Receive Payment", FormBuilder = typeof(ReceivePaymentFormBuilder))]
    public class ReceivePaymentForm : ModeForm, IReceivePaymentView
    {
        private readonly ReceivePaymentControl _payment;

        public ReceivePaymentForm()
        {
            _payment = Part("Payment", new ReceivePaymentControl());
            ClientSize = new System.Drawing.Size(680, 600);
        }

        public IReceivePaymentControl PaymentControl { get { return _payment; } }

        /// <summary>
        /// The payment control loads its customers through Setup before the base preparation runs.
        /// </summary>
        public override void PrepareView()
        {
            _payment.Setup();
            base.PrepareView();
        }
    }
}
