using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Plugins.Grid;

namespace Qualetec.Windows.View.Product {
    public interface ILocationGrid : IGridControl<Location>, IControlDataBinding {
        Location SelectedLocation { get; }
    }
}
