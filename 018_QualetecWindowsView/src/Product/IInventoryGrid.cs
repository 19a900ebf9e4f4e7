/*
 * A bindable inventory grid that raises ValueChanged, builds a binding list of product summaries,
 * exposes a list of stock adjustments and takes a default stock selection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows.Interfaces;

namespace Qualetec.Windows.View.Product {
    public interface IInventoryGrid : IControlDataBinding {
        event EventHandler ValueChanged;

        BindingList<ProductItemSummary> CreateSource();
        IList<StockAdjustment> StockAdjustments { get; }

        Guid DefaultSelectedStock { set; }
    }
}
