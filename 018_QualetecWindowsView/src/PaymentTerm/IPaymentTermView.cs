/*
 * Mode-based payment term form with data binding that exposes its editing control on top of the
 * shared form, event suspension and custom contracts.
 */
using Qualetec.Windows.Plugins.ControlProvider;
using Qualetec.Windows.Plugins.Interfaces;
using Qualetec.Windows.Interfaces;
using Qualetec.DorlaBex.Service.Common.DTO;


namespace Qualetec.Windows.View.PaymentTerm
{
    public interface IPaymentTermView : IModeView, IFormHandler, ISuspendEvents, ICustomPropertyHandler, ICustomActionHandler, IControlDataBinding
    {
        IPaymentTermControl PaymentTerm { get; }
    }
}
