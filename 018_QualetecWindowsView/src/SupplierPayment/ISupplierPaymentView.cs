/*
 * Defines a mode-aware, bindable payment screen that exposes its payment form.
 */
using Qualetec.Windows.Interfaces;

namespace Qualetec.Windows.View.SupplierPayment
{
    public interface ISupplierPaymentView : IModeView, IControlDataBinding
    {
        ISupplierPaymentControl PaymentControl { get;}
    }
}
