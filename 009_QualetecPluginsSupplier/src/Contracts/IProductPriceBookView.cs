/*
 * Contract for a price book search window that pairs a search panel with a results grid, on top of
 * its mixed-in view and handler interfaces.
 */
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Plugins.ControlProvider;
using Qualetec.Windows.Plugins.Interfaces;
using Qualetec.Windows.View;

namespace Qualetec.Plugins.Supplier.Contracts
{
    public interface IProductPriceBookView : ISearchView, IView, IFormHandler, ISuspendEvents, ICustomPropertyHandler, ICustomActionHandler
    {
        IFindProductPriceBookControl FindControl { get; }

        IProductPriceBookGrid ProductPriceBookGrid { get; }
    }
}
