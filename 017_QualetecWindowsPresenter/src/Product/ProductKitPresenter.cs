using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Observer;
using Qualetec.Windows.Common;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.View.Product;

namespace Qualetec.Windows.Presenter.Product
{
    public abstract class ProductKitPresenter : ModePresenter<IProductKitView>
    {
        private ProductCommandInfo commandInfo;

        protected ProductKitPresenter(IProductKitView view, ProductCommandInfo commandInfo) : base(view)
        {
            this.commandInfo = commandInfo;
        }

        protected ProductItem Product { get; set; }

        protected ProductCommandInfo CommandInfo
        {
            get { return commandInfo; }
        }

        protected override void ProcessDataTobeSaved()
        {
            Utilities.DataUpdate(View.ProductKitControl, Product);
        }

        protected void InitializeProduct()
        {
            Utilities.DataBind(Product, View.ProductKitControl);
        }

        protected void NotifyChanged(RecordState recordState)
        {
            ProductPresenterHelper.NotifyChanged(Product, recordState);
        }
    }
}
