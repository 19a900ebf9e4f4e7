/*
 * The paged product grid offers single and multiple selection and raises selection,
 * binding-completed and convert events. Its convert action has a write-only caption and an enable
 * flag, and the grid also holds a product type filter.
 */
using System;
using System.Collections.Generic;
using TordeMex;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows.Interfaces;

namespace Qualetec.Windows.View.Product {
  public interface IProductGrid : IGridControl<ProductItemSummary>, IControlDataBinding, IPagedControl {
    event EventHandler SelectionChanged;
    event EventHandler BindingCompleted;
    event EventHandler ConvertProduct;

    ProductItemSummary SelectedProduct { get; }
    IEnumerable<ProductItemSummary> SelectedProducts { get; }

    bool AllowConvert { set; }
    string ConvertProductCaption { set; }
    ProductType ProductTypeId { get; set; }

    void RefreshSelection();
    /// <summary>
    /// This method is public, so a caller can raise BindingCompleted directly.
    /// </summary>
    void OnBindingCompleted();
  }
}
