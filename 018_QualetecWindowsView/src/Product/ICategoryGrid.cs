/*
 * A bindable grid of item categories that exposes the currently selected category.
 */
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows.Interfaces;

namespace Qualetec.Windows.View.Product {
  public interface ICategoryGrid : IGridControl<ItemCategory>, IControlDataBinding {
    ItemCategory SelectedCategory { get; }
  }
}
