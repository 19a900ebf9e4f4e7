/*
 * Declares the received payments search form, pairing the find criteria control with the results
 * grid; it is a search view rather than a mode view and has no data binding contract.
 */
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Plugins.Interfaces;
using Qualetec.Windows.Plugins.ControlProvider;

namespace Qualetec.Windows.View.ReceivePayment
{
    public interface IReceivedPaymentView : ISearchView,
        IView,
        IFormHandler,
        ISuspendEvents,
        ICustomPropertyHandler,
        ICustomActionHandler
    {
        IFindReceivePaymentControl FindReceivedControl { get; }

        IReceivedPaymentGrid ReceivedPaymentGrid { get; }

        bool AllowEdit { set; }
        
        bool AllowDelete { set; }
    }
}
