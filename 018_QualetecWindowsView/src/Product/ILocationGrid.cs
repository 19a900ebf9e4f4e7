/*
 * A bindable grid of locations that exposes the selected location; the alias makes Location
 * resolve to the service DTO type inside this namespace.
 */
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows.Interfaces;

namespace Qualetec.Windows.View.Product {
    using Location = Qualetec.DorlaBex.Service.Common.DTO.Location;
    public interface ILocationGrid : IGridControl<Location>, IControlDataBinding {
        Location SelectedLocation { get; }
    }
}
