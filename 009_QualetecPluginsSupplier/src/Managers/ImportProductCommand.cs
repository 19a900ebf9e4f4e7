/*
 * Command that gets its presenter from its manager; the manager must implement
 * IImportProductManager, because the as-cast yields null for any other manager.
 */
namespace Qualetec.Plugins.Supplier.Managers
{
    using Qualetec.Plugins.Supplier.Contracts;
    using Qualetec.Windows.Common.Commands;
    using Qualetec.Windows.Commands;

    public class ImportProductCommand : GeneralCommand
    {
        #region Overrides

        public override void CreatePresenter()
        {
            var importProductManager = this.Manager as IImportProductManager;

            this.Presenter = importProductManager.CreatePresenter(this);
        }

        #endregion
    }
}
