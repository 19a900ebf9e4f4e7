/*
 * A bindable grid of kit items with single and multiple selection and write-only flags that enable
 * editing and deleting.
 */
using System.Collections.Generic;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows.Interfaces;

namespace Qualetec.Windows.View.Product {
  public interface IKitsetGrid : IGridControl<ProductKitItem>, IControlDataBinding {
    ProductKitItem SelectedProduct { get; }
    IEnumerable<ProductKitItem> SelectedProducts { get; }

    bool AllowEdit { set; }
    bool AllowDelete { set; }
  }
}
