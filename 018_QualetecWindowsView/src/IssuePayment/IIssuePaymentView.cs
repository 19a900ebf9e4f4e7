/*
 * Mode-based payment form with data binding that exposes its payment control on top of the shared
 * form contracts.
 */
using Qualetec.Windows.Plugins.ControlProvider;
using Qualetec.Windows.Plugins.Interfaces;
using Qualetec.Windows.Interfaces;


namespace Qualetec.Windows.View.IssuePayment
{
    public interface IIssuePaymentView : IModeView, IFormHandler, ISuspendEvents, ICustomPropertyHandler, ICustomActionHandler, IControlDataBinding
    {
        IIssuePaymentControl PaymentControl { get;}
    }
}
