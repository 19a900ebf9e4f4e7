/*
 * Pay supplier invoices, or edit a recorded supplier payment.
 */
using Qualetec.Windows.Common.Attributes;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.Presentation.PaySupplierInvoice.Controls;
using Qualetec.Windows.View.SupplierPayment;

namespace Qualetec.Windows.Presentation.PaySupplierInvoice.Forms
{
    /// <summary>
    /// Add/edit screen for a supplier payment: a mode form with a single payment control part,
    /// opened through the builder named in the attribute.
    /// </summary>
    [AutoFormSettings(Title = "Supplier Payment", FormBuilder = typeof(PaySupplierInvoiceFormBuilder))]
    public class SupplierPaymentForm : ModeForm, ISupplierPaymentView
    {
        private readonly SupplierPaymentControl _payment;

        public SupplierPaymentForm()
        {
            _payment = Part("Payment", new SupplierPaymentControl());
            ClientSize = new System.Drawing.Size(680, 600);
        }

        public ISupplierPaymentControl PaymentControl { get { return _payment; } }

        public override void PrepareView()
        {
            // The payment control is set up before the base preparation runs, so whatever the base
            // does next finds a prepared control.
            _payment.Setup();
            base.PrepareView();
        }
    }
}
