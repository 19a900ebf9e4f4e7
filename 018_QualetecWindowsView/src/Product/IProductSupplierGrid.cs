/*
 * A bindable grid of product suppliers that exposes the selected entry as SelectedProduct.
 */
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows.Interfaces;

namespace Qualetec.Windows.View.Product {
  public interface IProductSupplierGrid : IGridControl<ProductSupplier>, IControlDataBinding {
    ProductSupplier SelectedProduct { get; }
  }
}
