/*
 * The product search form pairs its criteria control with a result grid and takes write-only flags
 * that enable editing and deleting.
 */
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Plugins.ControlProvider;
using Qualetec.Windows.Plugins.Interfaces;

namespace Qualetec.Windows.View.Product {
  public interface IFindProductView : ISearchView, IFormHandler, ICustomPropertyHandler, ICustomActionHandler {
    IFindProductControl FindProductControl { get; }

    IProductGrid ProductGrid { get; }

    bool AllowEdit { set; }

    bool AllowDelete { set; }
  }
}
