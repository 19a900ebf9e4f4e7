/*
 * Mode-based line item form with data binding that exposes the line item editing control.
 */
using Qualetec.Windows.Plugins.ControlProvider;
using Qualetec.Windows.Plugins.Interfaces;
using Qualetec.Windows.Interfaces;


namespace Qualetec.Windows.View.LineItem
{
    public interface ILineItemView : IModeView, IFormHandler, ISuspendEvents, ICustomPropertyHandler, ICustomActionHandler, IControlDataBinding
    {
        ILineItemControl LineItemControl { get; }
    }
}
