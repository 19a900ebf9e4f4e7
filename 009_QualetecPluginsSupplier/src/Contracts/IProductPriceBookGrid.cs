/*
 * Contract for a grid of ProductPriceBookSummary rows that also supports cross-thread invocation
 * and data binding, and lists the rows currently selected.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.View;

namespace Qualetec.Plugins.Supplier.Contracts
{
    public interface IProductPriceBookGrid : IGridControl<ProductPriceBookSummary>, ISynchronizeInvoke, IControlDataBinding
    {
        IEnumerable<ProductPriceBookSummary> SelectedProductPriceBooks { get; }
    }
}
