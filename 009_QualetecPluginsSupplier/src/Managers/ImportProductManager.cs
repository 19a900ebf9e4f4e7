/*
 * Connects the import pieces: the base manager receives an ImportProductFormHolder for the form's
 * identity, and CreateFormBuilder supplies the builder that makes the window. CreatePresenter,
 * reached from ImportProductCommand through IImportProductManager, pairs each command with a new
 * ImportProductPresenter that reads the built form from it.
 */
namespace Qualetec.Plugins.Supplier.Managers
{
    using Qualetec.Plugins.Supplier.Contracts;
    using Qualetec.Plugins.Supplier.Forms;
    using Qualetec.Plugins.Supplier.Presenters;
    using Qualetec.Windows.Builder;
    using Qualetec.Windows.Commands;
    using Qualetec.Windows.Common.Manager;
    using Qualetec.Windows.Interfaces;
    using Qualetec.Windows.Manager;
    using Qualetec.Windows.Presenter;

    public class ImportProductManager : AutoManager, IImportProductManager
    {
        #region Constructor

        public ImportProductManager()
            : base(new ImportProductFormHolder())
        {
        }

        #endregion


        #region Overrides

        /// <summary>
        /// The command argument is unused; every call builds the same form.
        /// </summary>
        protected override FormBuilder CreateFormBuilder(IFormInformation formInfo, Command command = null)
        {
            return new ImportProductFormBuilder(formInfo);
        }

        #endregion

        #region IImportProductManager Interface

        public IPresenter CreatePresenter(Command command)
        {
            return new ImportProductPresenter(command);
        }

        #endregion
    }
}
