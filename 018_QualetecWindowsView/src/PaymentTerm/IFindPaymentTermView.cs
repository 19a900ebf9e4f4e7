/*
 * Payment term search form that exposes its find control on top of the shared form contracts.
 */
using Qualetec.Windows.Plugins.ControlProvider;
using Qualetec.Windows.Plugins.Interfaces;
using Qualetec.Windows.Interfaces;


namespace Qualetec.Windows.View.PaymentTerm
{
    public interface IFindPaymentTermView : ISearchView, IFormHandler, ISuspendEvents, ICustomPropertyHandler, ICustomActionHandler
    {
        IFindPaymentTermControl FindPaymentTerm { get; }
    }
}
