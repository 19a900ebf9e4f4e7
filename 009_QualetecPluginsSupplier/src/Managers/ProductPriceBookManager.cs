/*
 * Manager for the price book search window: the holder passed to the base supplies the form's
 * identity, and CreateFormBuilder returns a ProductPriceBookFormBuilder. CreateSearchPresenter
 * pairs each command and command info with a new ProductPriceBookPresenter, which reads the built
 * form from the command, so the form must be built before the presenter is created.
 */
namespace Qualetec.Plugins.Supplier.Managers
{
    using Qualetec.Plugins.Supplier.Contracts;
    using Qualetec.Plugins.Supplier.Forms;
    using Qualetec.Plugins.Supplier.Presenters;
    using Qualetec.Windows.Builder;
    using Qualetec.Windows.CommandInfos;
    using Qualetec.Windows.Commands;
    using Qualetec.Windows.Common.Manager;
    using Qualetec.Windows.Interfaces;
    using Qualetec.Windows.Manager;
    using Qualetec.Windows.Presenter;

    public class ProductPriceBookManager : AutoManager, IProductPriceBookManager
    {
        #region Constructor

        public ProductPriceBookManager()
            : base(new ProductPriceBookHolder())
        {
        }

        #endregion

        #region Overrides

        protected override FormBuilder CreateFormBuilder(IFormInformation formInfo, Command command = null)
        {
            return new ProductPriceBookFormBuilder(formInfo);
        }

        #endregion

        public override IPresenter CreateSearchPresenter(Command command, ICommandInfo commandInfo)
        {
            return new ProductPriceBookPresenter(command, commandInfo);
        }
    }
}
