/*
 * Binds the import/export data screen to AutoManager through an ImportExportDataFormHolder and an
 * ImportExportDataFormBuilder. The search presenter factory is the only one overridden.
 */
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.CommandInfos;
using Qualetec.Windows.Builder;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Commands;
using Qualetec.Windows.Presentation.Data;
using Qualetec.Windows.Presenter.Data;
using Qualetec.Windows.Presenter;
using Qualetec.Windows.Manager.Contracts;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.View.Data;

namespace Qualetec.Windows.Manager.Data
{
    public class ImportExportDataManager : AutoManager, IImportExportDataManager
    {
        public ImportExportDataManager() 
            : base(new ImportExportDataFormHolder())
        {

        }

        protected override Builder.FormBuilder CreateFormBuilder(IFormInformation formInfo, Commands.Command command = null)
        {
            return new ImportExportDataFormBuilder(formInfo);
        }

        public override Presenter.IPresenter CreateSearchPresenter(Commands.Command command, CommandInfos.ICommandInfo commandInfo)
        {
            // The search presenter works on the built form cast to IImportExportDataView. A
            // non-matching form or command info arrives as null instead of throwing, and a null
            // command throws before the presenter is made.
            return new ImportExportDataPresenter(command.FormBuilder.Form as IImportExportDataView, commandInfo as ImportExportDataCommandInfo );
        }
    }
}
