/*
 * Contract for a price book picker that pairs a find control with a price book grid, raises
 * SelectionChanged and takes a write-only MultiSelect switch.
 */
using System;
using Qualetec.Windows.View.Product;

namespace Qualetec.Plugins.Supplier.Contracts
{
    public interface ILineItemPriceBookControl
    {
        #region Events

        event EventHandler SelectionChanged;

        #endregion

        #region Properties

        IFindProductControl FindControl { get; }

        IProductPriceBookGrid PriceBookGrid { get; }

        bool MultiSelect { set; }

        #endregion
    }
}
