/*
 * Base for the service item screens. It binds a ProductItem to the service item control and copies
 * it back before saving. Change notification goes through the shared ProductPresenterHelper.
 */
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Observer;
using Qualetec.Windows.Commands;
using Qualetec.Windows.Common;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.View.Product;

namespace Qualetec.Windows.Presenter.Product
{
    public abstract class ServiceItemPresenter : ModePresenter<IServiceItemView>
    {
        private ProductCommandInfo commandInfo;

        /// <summary>
        /// The view is the command's built form cast with as; a form that is not an
        /// IServiceItemView reaches the base as null.
        /// </summary>
        protected ServiceItemPresenter(Command command, ProductCommandInfo commandInfo)
            : base(command.FormBuilder.Form as IServiceItemView)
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
            // Copies the edited control values into Product; Product must already be set by the
            // derived presenter.
            Utilities.DataUpdate(View.ServiceItemControl, Product);
        }

        protected void InitializeProduct()
        {
            // Reverse direction of ProcessDataTobeSaved, used when the loaded product is first
            // shown.
            Utilities.DataBind(Product, View.ServiceItemControl);
        }

        protected void NotifyChanged(RecordState recordState)
        {
            ProductPresenterHelper.NotifyChanged(Product, recordState);
        }
    }
}
