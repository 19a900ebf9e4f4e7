/*
 * Makes the price-book manager both an auto manager and a window manager.
 */
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Interfaces;

namespace Qualetec.Plugins.Supplier.Contracts
{
    public interface IProductPriceBookManager : IAutoManager, IWindowManager
    {
    }
}
