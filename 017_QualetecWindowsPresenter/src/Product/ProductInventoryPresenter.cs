using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.View.Product;

namespace Qualetec.Windows.Presenter.Product
{
    public abstract class ProductInventoryPresenter : ProductPresenter
    {
        protected ProductInventoryPresenter(IProductView view, ProductCommandInfo commandInfo) : base(view, commandInfo)
        {
        }
    }
}
