/*
 * Declares the receive payment form, which adds only the PaymentControl accessor to the mode,
 * form, suspend, custom handler and data binding contracts.
 */
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Plugins.Interfaces;
using Qualetec.Windows.Plugins.ControlProvider;

namespace Qualetec.Windows.View.ReceivePayment
{
    public interface IReceivePaymentView : IModeView, IView, IFormHandler, ISuspendEvents, ICustomPropertyHandler, ICustomActionHandler, IControlDataBinding
    {
        IReceivePaymentControl PaymentControl { get; }
    }
}
