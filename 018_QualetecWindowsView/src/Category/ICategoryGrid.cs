/*
 * Describes a bindable grid of ItemCategory rows with a read-only selected category.
 */
namespace Qualetec.Windows.View.Category
{
    using Qualetec.Windows.Interfaces;

    using Qualetec.DorlaBex.Service.Common.DTO;
    using Qualetec.Windows.Controls;

    public interface ICategoryGrid : IGridControl<ItemCategory>, IControlDataBinding
    {
        ItemCategory SelectedItemCategory { get; }
    }
}
